using System;
using System.Xml;

namespace Calsabex.IxleVan.Storage
{
	internal static class BuildWhereCriteriaAction
	{
		internal static string Concat(string first, string second, int key1, int key2)
		{
			return string.Concat(first, second);
		}

		internal static string FormatValue(object value, int key1, int key2)
		{
			return Convert.ToString(value);
		}

		internal static Type GetObjectType(object value, int key1, int key2)
		{
			return value.GetType();
		}

		internal static XmlElement GetDocumentElement(XmlDocument document, int key1, int key2)
		{
			return document.DocumentElement;
		}
	}
}

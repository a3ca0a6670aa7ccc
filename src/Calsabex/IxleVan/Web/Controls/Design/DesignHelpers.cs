using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Xml;

namespace Calsabex.IxleVan.Web.Controls.Design
{
	internal static class IxleVanDesigner
	{
		internal static void Append(StringBuilder builder, string value, int key1, int key2)
		{
			builder.Append(value);
		}

		internal static int GetCount(HttpSessionState session, int key1, int key2)
		{
			return session.Count;
		}
	}

	internal static class FileSelectorDesigner
	{
		internal static DateTime GetCurrentTime(int key1, int key2)
		{
			return DateTime.Now;
		}

		internal static int CountNodes(XmlNodeList nodes, int key1, int key2)
		{
			return nodes.Count;
		}
	}

	internal static class StringToDictionaryConverter
	{
		internal static string GetKnownHeader(HttpWorkerRequest workerRequest, int index, int key1, int key2)
		{
			return workerRequest.GetKnownRequestHeader(index);
		}

		internal static class SelfDictionary
		{
			internal static PropertyDescriptorCollection GetProperties(object component, int key1, int key2)
			{
				return TypeDescriptor.GetProperties(component);
			}

			internal static void AddErrorHandler(HttpApplication application, EventHandler handler, int key1, int key2)
			{
				application.Error += handler;
			}
		}
	}

	internal static class UploadProgressDisplayDesigner
	{
		internal static string GetDirectoryPath(string path, int key1, int key2)
		{
			return Path.GetDirectoryName(path);
		}
	}
}

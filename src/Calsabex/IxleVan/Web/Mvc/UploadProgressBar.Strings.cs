using System.Globalization;
using System.Xml;

namespace Calsabex.IxleVan.Web.Mvc
{
	public partial class UploadProgressBar
	{
		// The string accessors return their id as invariant decimal text; the encoded table is
		// not part of this code.
		internal static string DecodeString(int id)
		{
			return id.ToString(CultureInfo.InvariantCulture);
		}

		internal static string DecodeString2(int id)
		{
			return id.ToString(CultureInfo.InvariantCulture);
		}

		internal static string DecodeString3(int id)
		{
			return id.ToString(CultureInfo.InvariantCulture);
		}

		internal static string DecodeString4(int id)
		{
			return id.ToString(CultureInfo.InvariantCulture);
		}

		internal static string DecodeString5(int id)
		{
			return id.ToString(CultureInfo.InvariantCulture);
		}

		internal static string DecodeText(int id)
		{
			return id.ToString(CultureInfo.InvariantCulture);
		}

		internal static string LookupString(int id)
		{
			return id.ToString(CultureInfo.InvariantCulture);
		}

		internal static XmlNodeList GetChildNodes(XmlNode node, int key1, int key2)
		{
			return node.ChildNodes;
		}
	}
}

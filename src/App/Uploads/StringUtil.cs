using System.Xml;

namespace App.Uploads
{
	/// <summary>
	/// One name/value entry of a product license.
	/// </summary>
	internal sealed class StringUtil
	{
		private string name;
		private string value;

		public string Name
		{
			get { return name; }
		}

		public string Value
		{
			get { return value; }
		}

		/// <summary>
		/// Reads an entry element: its name is the element's name and its value the element's
		/// text.
		/// </summary>
		public StringUtil(XmlElement element)
			: this(element.Name, element.InnerText)
		{
		}

		public StringUtil(string name, string value)
		{
			this.name = name;
			this.value = value;
		}
	}

	internal static class BufferHelper
	{
		internal static void BlockCopy(byte[] source, int sourceOffset, byte[] destination, int destinationOffset, int count, int key1, int key2)
		{
			System.Buffer.BlockCopy(source, sourceOffset, destination, destinationOffset, count);
		}
	}
}

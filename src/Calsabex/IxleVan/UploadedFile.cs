using System.Collections.Generic;
using System.Globalization;
using Calsabex.IxleVan.Web;

namespace Calsabex.IxleVan
{
	/// <summary>
	/// A file of an upload request, as the client sent it.
	/// </summary>
	public class UploadedFile
	{
		private string clientName;
		private string contentType;
		private string sourceElement;
		private UploadRequest uploadRequest;
		private Dictionary<string, string> data = new Dictionary<string, string>();

		internal UploadedFile(string clientName, string contentType, string sourceElement, UploadRequest uploadRequest, UploadHttpRequest httpRequest)
		{
			this.clientName = clientName;
			this.contentType = contentType;
			this.sourceElement = sourceElement;
			this.uploadRequest = uploadRequest;
		}

		public string ClientName
		{
			get { return clientName; }
		}

		public string ContentType
		{
			get { return contentType; }
		}

		/// <summary>
		/// The name of the form field that sent the file.
		/// </summary>
		public string SourceElement
		{
			get { return sourceElement; }
		}

		/// <summary>
		/// The id of the file selector that sent the file: its form field.
		/// </summary>
		public string FileSelectorId
		{
			get { return sourceElement; }
		}

		public long ContentLength { get; set; }

		public UploadRequest UploadRequest
		{
			get { return uploadRequest; }
		}

		/// <summary>
		/// Values that the stream provider keeps for the file.
		/// </summary>
		public Dictionary<string, string> Data
		{
			get { return data; }
		}

		internal object[] ToArray()
		{
			return new object[] { clientName, contentType, sourceElement, ContentLength.ToString(CultureInfo.InvariantCulture), UploadRequest.ToArray(data) };
		}

		internal static UploadedFile FromArray(object[] values, UploadRequest request)
		{
			UploadedFile file = new UploadedFile((string)values[0], (string)values[1], (string)values[2], request, null);

			file.ContentLength = long.Parse((string)values[3], CultureInfo.InvariantCulture);
			UploadRequest.FillFromArray(file.data, (string[])values[4]);

			return file;
		}

		internal static string[] Split(string text, char[] separators, int key1, int key2)
		{
			return text.Split(separators);
		}
	}
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web.UI;
using Calsabex.IxleVan.Configuration;
using Calsabex.IxleVan.Storage;

namespace Calsabex.IxleVan
{
	/// <summary>
	/// One upload POST of a session: its progress, its files and its data.
	/// </summary>
	public class UploadRequest
	{
		private string uploadSessionId;
		private string uploadRequestId;
		private string uploadProfileName;
		private long contentLength;
		private List<UploadedFile> files = new List<UploadedFile>();
		private Dictionary<string, string> data = new Dictionary<string, string>();

		public UploadRequest(string uploadSessionId, string uploadRequestId, long contentLength, string uploadProfileName)
		{
			this.uploadSessionId = uploadSessionId;
			this.uploadRequestId = uploadRequestId;
			this.contentLength = contentLength;
			this.uploadProfileName = uploadProfileName;
		}

		public string UploadSessionId
		{
			get { return uploadSessionId; }
		}

		public string UploadRequestId
		{
			get { return uploadRequestId; }
		}

		public long ContentLength
		{
			get { return contentLength; }
		}

		public long Position { get; set; }

		public UploadState State { get; set; }

		public UploadErrorType ErrorType { get; set; }

		public Exception Error { get; internal set; }

		public Dictionary<string, string> Data
		{
			get { return data; }
		}

		public ICollection<UploadedFile> Files
		{
			get { return files; }
		}

		public ICollection<UploadedFile> UploadedFiles
		{
			get { return files; }
		}

		public UploadProfileElement UploadProfile
		{
			get { return GetProfile(uploadProfileName); }
		}

		public IUploadStreamProvider UploadStreamProvider
		{
			get { return UploadProfile.UploadStreamProvider; }
		}

		public IUploadFilter UploadFilter
		{
			get { return UploadProfile.UploadFilter; }
		}

		public string Serialize()
		{
			List<object> fileValues = new List<object>();

			foreach (UploadedFile file in files)
				fileValues.Add(file.ToArray());

			return new ObjectStateFormatter().Serialize(new object[] { uploadSessionId, uploadRequestId, uploadProfileName, contentLength.ToString(CultureInfo.InvariantCulture), Position.ToString(CultureInfo.InvariantCulture), (int)State, (int)ErrorType, Error != null ? Error.Message : null, ToArray(data), fileValues.ToArray() });
		}

		public static UploadRequest Deserialize(string data)
		{
			object[] values = (object[])new ObjectStateFormatter().Deserialize(data);
			UploadRequest request = new UploadRequest((string)values[0], (string)values[1], long.Parse((string)values[3], CultureInfo.InvariantCulture), (string)values[2]);

			request.Position = long.Parse((string)values[4], CultureInfo.InvariantCulture);
			request.State = (UploadState)values[5];
			request.ErrorType = (UploadErrorType)values[6];
			if (values[7] != null)
				request.Error = new Exception((string)values[7]);
			FillFromArray(request.data, (string[])values[8]);

			foreach (object[] file in (object[])values[9])
				request.files.Add(UploadedFile.FromArray(file, request));

			return request;
		}

		/// <summary>
		/// The named profile of the site's configuration; null for no name or an unknown one.
		/// </summary>
		internal static UploadProfileElement GetProfile(string name)
		{
			return name != null ? IxleVanContext.Config.UploadProfiles[name] : null;
		}

		/// <summary>
		/// Flattens a dictionary into key, value, key, value... for serialization.
		/// </summary>
		internal static string[] ToArray(Dictionary<string, string> values)
		{
			List<string> items = new List<string>();

			foreach (KeyValuePair<string, string> item in values)
			{
				items.Add(item.Key);
				items.Add(item.Value);
			}

			return items.ToArray();
		}

		internal static void FillFromArray(Dictionary<string, string> values, string[] items)
		{
			for (int i = 0; i < items.Length; i += 2)
				values[items[i]] = items[i + 1];
		}

		internal static void AddAttribute(HtmlTextWriter writer, HtmlTextWriterAttribute key, string value, int key1, int key2)
		{
			writer.AddAttribute(key, value);
		}
	}
}

using System;
using System.Collections.Generic;
using System.Web.UI;
using Calsabex.IxleVan.Configuration;

namespace Calsabex.IxleVan
{
	/// <summary>
	/// An upload session: the requests that one page sends for one upload.
	/// </summary>
	public class UploadSession
	{
		private string uploadSessionId;
		private string uploadProfileName;
		private string[] ids;
		private Dictionary<string, string> processingStatus = new Dictionary<string, string>();

		public UploadSession(string uploadSessionId, string uploadProfileName)
		{
			this.uploadSessionId = uploadSessionId;
			this.uploadProfileName = uploadProfileName;
		}

		public string UploadSessionId
		{
			get { return uploadSessionId; }
		}

		public UploadState State { get; set; }

		public UploadErrorType ErrorType { get; set; }

		/// <summary>
		/// The ids of the session's cancelled requests, or null.
		/// </summary>
		public string[] Ids
		{
			get { return ids; }
			internal set { ids = value; }
		}

		public Dictionary<string, string> ProcessingStatus
		{
			get { return processingStatus; }
		}

		public UploadProfileElement UploadProfile
		{
			get { return UploadRequest.GetProfile(uploadProfileName); }
		}

		/// <summary>
		/// The files of all the session's requests.
		/// </summary>
		public ICollection<UploadedFile> UploadedFiles
		{
			get
			{
				List<UploadedFile> files = new List<UploadedFile>();

				foreach (UploadRequest request in IxleVanContext.SessionStorageProvider.GetRequestsForSession(uploadSessionId))
					files.AddRange(request.UploadedFiles);

				return files;
			}
		}

		public string Serialize()
		{
			return new ObjectStateFormatter().Serialize(new object[] { uploadSessionId, uploadProfileName, (int)State, (int)ErrorType, ids, UploadRequest.ToArray(processingStatus) });
		}

		public static UploadSession Deserialize(string data)
		{
			object[] values = (object[])new ObjectStateFormatter().Deserialize(data);
			UploadSession session = new UploadSession((string)values[0], (string)values[1]);

			session.State = (UploadState)values[2];
			session.ErrorType = (UploadErrorType)values[3];
			session.ids = (string[])values[4];
			UploadRequest.FillFromArray(session.processingStatus, (string[])values[5]);

			return session;
		}

		internal static object GetForm(Page page, int key1, int key2)
		{
			return page.Form;
		}
	}
}

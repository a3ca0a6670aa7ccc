using System;
using System.Collections.Generic;
using System.Web;

namespace Calsabex.IxleVan.Web.Controls
{
	/// <summary>
	/// Represents the arguments passed during upload session events.
	/// </summary>
	public sealed class UploadSessionEventArgs : EventArgs
	{
		private UploadSession _uploadSession;

		/// <summary>
		/// Internal, so only code in this assembly creates these arguments.
		/// </summary>
		internal UploadSessionEventArgs(UploadSession uploadSession)
		{
			_uploadSession = uploadSession;
		}

		/// <summary>
		/// Gets the upload session.
		/// </summary>
		/// <value>The upload session.</value>
		public UploadSession UploadSession
		{
			get { return _uploadSession; }
		}

		/// <summary>
		/// Gets a collection of the uploaded files.
		/// </summary>
		/// <value>The uploaded files.</value>
		public ICollection<UploadedFile> UploadedFiles
		{
			// Forwards to the session on every read; a null session throws NullReferenceException
			// here.
			get { return _uploadSession.UploadedFiles; }
		}
	}
}

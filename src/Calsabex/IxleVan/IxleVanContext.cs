using System.Configuration;
using System.Collections.Generic;
using App.Uploads;
using Calsabex.IxleVan.Configuration;
using Calsabex.IxleVan.Web.SessionStorage;

namespace Calsabex.IxleVan
{
	/// <summary>
	/// The module's configuration and session storage, and the upload steps that use them.
	/// </summary>
	public static class IxleVanContext
	{
		private static ISessionStorageProvider sessionStorageProvider;

		/// <summary>
		/// The module's section of web.config, or null when the site has none.
		/// </summary>
		public static IxleVanSection Config
		{
			get { return (IxleVanSection)ConfigurationManager.GetSection("ixleVan"); }
		}

		/// <summary>
		/// The session storage provider, created once from the type its element names.
		/// </summary>
		public static ISessionStorageProvider SessionStorageProvider
		{
			get
			{
				if (sessionStorageProvider == null)
					sessionStorageProvider = (ISessionStorageProvider)MemberInvoker.Invoke(Config.SessionStorageProvider.Type, new object[] { Config.SessionStorageProvider });

				return sessionStorageProvider;
			}
		}

		/// <summary>
		/// Saves the request's progress; a new file saves it as created.
		/// </summary>
		internal static void RegisterUploadRequest(UploadRequest request, bool isNewFile)
		{
			SessionStorageProvider.SaveRequest(request, isNewFile);
		}

		/// <summary>
		/// Removes the output of each file of the session's requests, then the session.
		/// </summary>
		internal static void RollbackSession(UploadSession session)
		{
			foreach (UploadRequest request in SessionStorageProvider.GetRequestsForSession(session.UploadSessionId))
			{
				foreach (UploadedFile file in request.Files)
					request.UploadStreamProvider.RemoveOutput(file);
			}

			SessionStorageProvider.RemoveSession(session.UploadSessionId);
		}

		/// <summary>
		/// Cancels the request: its session records the request's id and the Cancelled error, so
		/// that the upload stops at the end of its current part.
		/// </summary>
		internal static void CancelRequest(UploadRequest request)
		{
			UploadSession session = SessionStorageProvider.GetSession(request.UploadSessionId);
			List<string> ids = new List<string>(session.Ids ?? new string[0]);

			ids.Add(request.UploadRequestId);
			session.Ids = ids.ToArray();
			session.ErrorType = UploadErrorType.Cancelled;
			SessionStorageProvider.SaveSession(session, false);
		}
	}
}

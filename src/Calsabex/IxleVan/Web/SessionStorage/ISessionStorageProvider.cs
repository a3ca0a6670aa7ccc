using System;
using System.Collections.Generic;

namespace Calsabex.IxleVan.Web.SessionStorage
{
	/// <summary>
	/// Represents an alternate mechanism for storing upload sessions and upload requests.
	/// </summary>
	public interface ISessionStorageProvider
	{
		/// <summary>
		/// Saves the session.
		/// </summary>
		/// <param name="session">The session.</param>
		/// <param name="isCreate">Controls whether the Session is saved as a new session or not.  Generally when isCreate == false, then the sessionId will exist.</param>
		void SaveSession(UploadSession session, bool isCreate);
		
		/// <summary>
		/// Gets the session.
		/// </summary>
		/// <param name="uploadSessionId">The upload session id.</param>
		/// <returns></returns>
		UploadSession GetSession(string uploadSessionId);
		
		/// <summary>
		/// Removes the session.
		/// </summary>
		/// <param name="uploadSessionId">The upload session id.</param>
		void RemoveSession(string uploadSessionId);
		
		/// <summary>
		/// Saves the request.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="isCreate">Controls whether the Request is saved as a new session or not.  Generally when isCreate == false, then the sessionId will exist.</param>
		void SaveRequest(UploadRequest request, bool isCreate);
		
		/// <summary>
		/// Gets the request.
		/// </summary>
		/// <param name="uploadSessionId">The upload session id.</param>
		/// <param name="uploadRequestId">The upload request id.</param>
		/// <returns></returns>
		UploadRequest GetRequest(string uploadSessionId, string uploadRequestId);
		
		/// <summary>
		/// Gets the requests for session.
		/// </summary>
		/// <param name="uploadSessionId">The upload session id.</param>
		/// <returns></returns>
		IEnumerable<UploadRequest> GetRequestsForSession(string uploadSessionId);
		
		/// <summary>
		/// Gets the stale sessions.
		/// </summary>
		/// <param name="staleBefore">The date prior to which sessions are considered stale.  Anything after this date should remain in session, anything before should be disposed and removed.</param>
		/// <returns>The stale sessions.</returns>
		IEnumerable<UploadSession> GetStaleSessions(DateTime staleBefore);
	}
}

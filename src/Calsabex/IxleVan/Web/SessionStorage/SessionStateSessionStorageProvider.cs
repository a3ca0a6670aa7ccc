using System;
using System.Collections.Generic;
using System.Text;
using Calsabex.IxleVan.Configuration;

namespace Calsabex.IxleVan.Web.SessionStorage
{
    /// <summary>
    /// Keeps sessions and requests in the visitor's ASP.NET session.
    /// </summary>
    public class SessionStateSessionStorageProvider : ISessionStorageProvider
    {
        public SessionStateSessionStorageProvider(SessionStorageProviderElement settings)
        {
        }

        public void SaveSession(UploadSession session, bool isCreate)
        {
            throw new NotImplementedException();
        }

        public UploadSession GetSession(string uploadSessionId)
        {
            throw new NotImplementedException();
        }

        public void RemoveSession(string uploadSessionId)
        {
            throw new NotImplementedException();
        }

        public void SaveRequest(UploadRequest request, bool isCreate)
        {
            throw new NotImplementedException();
        }

        public UploadRequest GetRequest(string uploadSessionId, string uploadRequestId)
        {
            throw new NotImplementedException();
        }

        public IEnumerable<UploadRequest> GetRequestsForSession(string uploadSessionId)
        {
            throw new NotImplementedException();
        }

        public IEnumerable<UploadSession> GetStaleSessions(DateTime staleBefore)
        {
            throw new NotImplementedException();
        }

        internal static void Ⴃ(StringBuilder builder, char value, int key1, int key2)
        {
            builder.Append(value);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using Calsabex.IxleVan.Configuration;

namespace Calsabex.IxleVan.Web.SessionStorage
{
    /// <summary>
    /// Keeps sessions and requests in a database table.
    /// </summary>
    public abstract class DatabaseSessionStorageProviderBase : ISessionStorageProvider
    {
        protected DatabaseSessionStorageProviderBase(SessionStorageProviderElement settings)
        {
            throw new NotImplementedException();
        }

        protected abstract IDbConnection CreateConnection(string connectionString);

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
    }
}

using System;
using System.Collections.Generic;
using Calsabex.IxleVan.Configuration;

namespace Calsabex.IxleVan.Web.SessionStorage
{
    /// <summary>
    /// Hands every call on to its inner provider.
    /// </summary>
    public class AdaptiveSessionStorageProvider : ISessionStorageProvider
    {
        private ISessionStorageProvider innerProvider;

        public AdaptiveSessionStorageProvider(SessionStorageProviderElement settings)
        {
            innerProvider = new SessionStateSessionStorageProvider(settings);
        }

        public ISessionStorageProvider InnerProvider
        {
            get { return innerProvider; }
        }

        public void SaveSession(UploadSession session, bool isCreate)
        {
            InnerProvider.SaveSession(session, isCreate);
        }

        public UploadSession GetSession(string uploadSessionId)
        {
            return InnerProvider.GetSession(uploadSessionId);
        }

        public void RemoveSession(string uploadSessionId)
        {
            InnerProvider.RemoveSession(uploadSessionId);
        }

        public void SaveRequest(UploadRequest request, bool isCreate)
        {
            InnerProvider.SaveRequest(request, isCreate);
        }

        public UploadRequest GetRequest(string uploadSessionId, string uploadRequestId)
        {
            return InnerProvider.GetRequest(uploadSessionId, uploadRequestId);
        }

        public IEnumerable<UploadRequest> GetRequestsForSession(string uploadSessionId)
        {
            return InnerProvider.GetRequestsForSession(uploadSessionId);
        }

        public IEnumerable<UploadSession> GetStaleSessions(DateTime staleBefore)
        {
            return InnerProvider.GetStaleSessions(staleBefore);
        }
    }
}

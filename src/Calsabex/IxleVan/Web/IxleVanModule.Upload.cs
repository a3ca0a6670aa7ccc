using System;
using System.Web;
using App.Uploads;
using Calsabex.IxleVan.Web.SessionStorage;

namespace Calsabex.IxleVan.Web
{
    public partial class IxleVanModule
    {
        /// <summary>
        /// Resolves the licence: with no vendor key in the code, it is always the default licence,
        /// the evaluation edition.
        /// </summary>
        public IxleVanModule()
        {
            ProductLicense license = (ProductLicense)LicenseLoader.ResolveLicense(typeof(IxleVanModule), null);

            licenseValues = new string[license.Licenses.Length];
            for (int i = 0; i < license.Licenses.Length; i++)
            {
                StringUtil entry = license.Licenses[i];

                licenseValues[i] = entry.Value;
                if (entry.Name == "edition")
                    edition = MemberInvoker.ResolveValue(entry.Value, LicenseEdition.Evaluation);
                else if (entry.Name == "level")
                    level = MemberInvoker.ResolveValue(entry.Value, LicenseLevel.WebSite);
            }
        }

        void context_ProcessRequest(object sender, EventArgs e)
        {
            HttpContext context = HttpContext.Current;

            if (IsUploadRequest(context.Request))
                ProcessUpload(context);
        }

        /// <summary>
        /// Reads the upload into its profile's stream provider, recording its progress in the
        /// request that the query string names, and in a new session where it names none yet.
        /// </summary>
        internal void ProcessUpload(HttpContext context)
        {
            ISessionStorageProvider provider = IxleVanContext.SessionStorageProvider;
            string uploadSessionId = context.Request.QueryString["uploadSessionId"];
            string uploadProfileName = context.Request.QueryString["Calsabex_IxleVan_UploadProfile"];

            if (provider.GetSession(uploadSessionId) == null)
            {
                UploadSession session = new UploadSession(uploadSessionId, uploadProfileName);
                session.State = UploadState.Uploading;
                provider.SaveSession(session, true);
            }

            UploadRequest request = new UploadRequest(uploadSessionId, context.Request.QueryString["uploadRequestId"], context.Request.ContentLength, uploadProfileName);
            request.State = UploadState.Uploading;
            context.Items[typeof(UploadRequest)] = request;

            new MultipartUploadReader(new UploadHttpRequest(context), request).Process();

            request.State = UploadState.Complete;
            provider.SaveRequest(request, false);
        }

        void context_EndRequest(object sender, EventArgs e)
        {
            lock (s_CleanupLock)
            {
                if (DateTime.Now < s_NextCleanupTime)
                    return;

                s_NextCleanupTime = DateTime.Now.AddSeconds(IxleVanContext.Config.SessionStorageProvider.StaleTimeout);
            }

            CleanupStaleSessions();
        }

        /// <summary>
        /// A cancelled or disconnected upload marks its request and session with that error, and
        /// its files' output is removed.
        /// </summary>
        void context_Error(object sender, EventArgs e)
        {
            HttpContext context = HttpContext.Current;
            UploadRequest request = context.Items[typeof(UploadRequest)] as UploadRequest;
            Exception error = context.Server.GetLastError();

            if (request == null || !(error is UploadCancelledException || error is UploadDisconnectedException))
                return;

            ISessionStorageProvider provider = IxleVanContext.SessionStorageProvider;
            UploadErrorType errorType = error is UploadCancelledException ? UploadErrorType.Cancelled : UploadErrorType.Disconnected;
            UploadSession session = provider.GetSession(request.UploadSessionId);

            foreach (UploadedFile file in request.Files)
                request.UploadStreamProvider.RemoveOutput(file);

            request.State = session.State = UploadState.Error;
            request.ErrorType = session.ErrorType = errorType;
            request.Error = error;
            provider.SaveRequest(request, false);
            provider.SaveSession(session, false);
        }
    }
}

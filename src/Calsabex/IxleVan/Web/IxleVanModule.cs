/*
 * An HTTP module for upload requests that checks its configuration on Init and fails early if it
 * is missing or invalid. It then wires begin, process, end and error handlers into the application
 * pipeline, and records an evaluation flag shared by all instances. At BeginRequest, requests
 * whose path contains a marker are remapped to a handler obtained from IxleVanHandlerFactory. When
 * sessions are stored in ASP.NET session state, an extra EndRequest handler copies a cookie saved
 * in HttpContext.Items onto the response. The module also registers a model binder for
 * UploadSession, and has helpers that classify upload requests and roll back stale sessions.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.Web;
using System.Web.Configuration;
using System.Web.Mvc;
using Calsabex.IxleVan.Web.Handlers;
using Calsabex.IxleVan.Web.SessionStorage;
using Calsabex.IxleVan.Web.Controls.Design;
using Calsabex.Blobify.S3;
using App.Uploads;

namespace Calsabex.IxleVan.Web
{
    public partial class IxleVanModule : IHttpModule
    {
        private readonly LicenseEdition edition;
        private readonly LicenseLevel level;
        private readonly string[] licenseValues;
        private string sessionCookieName;

        /// <summary>
        /// Shared by every module instance, not per request.
        /// </summary>
        private static DateTime s_NextCleanupTime = DateTime.MinValue;
        private static readonly object s_CleanupLock = new object();
        private static IHttpHandlerFactory handlerFactory = new IxleVanHandlerFactory();
        private static bool s_Evaluated = false;

        #region IHttpModule Members

        public void Init(HttpApplication context)
        {
            bool hasConfig;

            // Fail for invalid configuration.
            try
            {
                // Reading Config can throw when the configuration section is malformed, so invalid
                // and absent configuration are reported separately.
                hasConfig = IxleVanContext.Config != null;
            }
            catch (Exception ex)
            {
                // The loop walks to the innermost exception, so the thrown message carries the
                // root cause rather than a wrapper's text.
                while (ex.InnerException != null)
                    ex = ex.InnerException;

                throw new Exception(string.Concat(Mvc.UploadProgressBar.DecodeString(1633892439), ex.Message, Mvc.UploadProgressBar.DecodeString2(1093363764)));
            }

            // Fail for unset configuration.
            if (!hasConfig)
                throw new Exception(Mvc.UploadProgressBar.DecodeString4(147534922));

            // Attach events.
            Controls.UploadProgressElement.AttachEvents(context, new EventHandler(context_BeginRequest), 834, 778);
            // A case-insensitive match on AttachEvent chooses how the process handler is hooked.
            // On a match it is attached like the other events; otherwise it is registered through
            // SessionHandler as a pre-request handler.
            if (string.Equals(IxleVanContext.Config.AttachEvent, Mvc.UploadProgressBar.DecodeString5(1898479282), StringComparison.InvariantCultureIgnoreCase))
                Controls.UploadProgressElement.AttachEvents(context, new EventHandler(context_ProcessRequest), 657, 728);
            else
                SessionHandler.AddPreRequestHandler(context, new EventHandler(context_ProcessRequest), 974, 920);

            Controls.UploadProgressElement.AttachEvents(context, new EventHandler(context_EndRequest), 972, 902);
            StringToDictionaryConverter.SelfDictionary.AddErrorHandler(context, new EventHandler(context_Error), 514, 638);

            // Sync the cookies after the request, if using SessionStateSessionStorageProvider.
            if (IxleVanContext.SessionStorageProvider is SessionStateSessionStorageProvider ||
                (IxleVanContext.SessionStorageProvider is AdaptiveSessionStorageProvider && ((AdaptiveSessionStorageProvider)IxleVanContext.SessionStorageProvider).InnerProvider is SessionStateSessionStorageProvider))
            {
                // Fetch the current cookie name from the config file.
                SessionStateSection sessionState = (SessionStateSection)ConfigurationManager.GetSection(Mvc.UploadProgressBar.DecodeString(1633892438));
                // Stored only on this branch; other session storage providers leave it null.
                sessionCookieName = sessionState.CookieName;

                // Subscribed only when session state backs storage, either directly or as the
                // inner provider of AdaptiveSessionStorageProvider.
                context.EndRequest += new EventHandler(context_EndRequestSyncCookies);
            }

            // Because the field is static, each Init overwrites it, and the last module instance
            // to initialize decides IsEvaluation.
            s_Evaluated = edition == LicenseEdition.Evaluation;

            // Register ModelBinding.
            try
            {
                // Failures are swallowed so that a binder problem never stops the module from
                // initializing.
                RegisterModelBinder();
            }
            catch { }
        }

        public void Dispose()
        {
        }

        #endregion

        internal static bool IsEvaluation
        {
            get { return s_Evaluated; }
        }

        // Fix cookie path: SessionStateModule on multiple virtual directories often create cookies
        // that are path-specific for individual virtual directories.  This event handler will fix
        // those.
        void context_EndRequestSyncCookies(object sender, EventArgs e)
        {
            HttpContext context = HttpContext.Current;

            // If Items holds nothing under the key, or holds something that is not an HttpCookie,
            // the response is left unchanged.
            HttpCookie cookie = context.Items[Mvc.UploadProgressBar.DecodeString2(1093363763)] as HttpCookie;

            if (cookie != null)
                context.Response.Cookies.Set(cookie);
        }

        // Register the custom model binder for UploadSession.
        void RegisterModelBinder()
        {
            // The check keeps repeated Init calls, one per application instance, from adding the
            // same key twice, which would throw.
            if (!ModelBinders.Binders.ContainsKey(typeof(UploadSession)))
                ModelBinders.Binders.Add(typeof(UploadSession), (IModelBinder)Mvc.UploadSessionModelBinderFactory.CreateInstance());
        }

        void context_BeginRequest(object sender, EventArgs e)
        {
            HttpContext context = HttpContext.Current;

            // A case-insensitive substring test on the path. Requests without the marker return
            // here and keep their normal handler.
            if (S3Exception.GetRequestPath(context.Request, 380, 366).IndexOf(Mvc.UploadProgressBar.DecodeString2(1093363762), StringComparison.InvariantCultureIgnoreCase) == -1)
                return;

            RemapHandler(context, IxleVanHandlerFactory.GetHandler(context));
        }

        void RemapHandler(HttpContext context, IHttpHandler handler)
        {
            // Any exception from remapping is ignored, so BeginRequest never fails because of it.
            try { DiagnosticHandler.RemapToHandler(context, handler, 610, 553); }
            catch { }
        }

        // Determines whether the request is one the module should handle.
        bool IsUploadRequest(HttpRequest request)
        {
            // The checks run in order: request type, then path shape, then an explicit marker, and
            // finally the configuration default.
            if (!string.Equals(ProgressStatusRenderer.GetRequestType(request, 410, 492), Mvc.UploadProgressBar.DecodeString3(191758014), StringComparison.InvariantCultureIgnoreCase))
                return false;

            string path = S3Exception.GetRequestPath(request, 309, 292);

            // The path qualifies if its first 19 characters match a prefix, ignoring case, or if
            // the whole path equals a second constant.
            if (string.Compare(path, 0, Mvc.UploadProgressBar.DecodeString4(147534924), 0, 19, true, CultureInfo.InvariantCulture) != 0 &&
                !string.Equals(path, Mvc.UploadProgressBar.DecodeString2(1093363761), StringComparison.InvariantCultureIgnoreCase))
                return false;

            if (path.IndexOf(Mvc.UploadProgressBar.LookupString(1604208059), StringComparison.InvariantCultureIgnoreCase) != -1)
                return true;

            // Qualifying paths without the marker are handled only when HandleRequests is enabled.
            return IxleVanContext.Config.HandleRequests;
        }

        // Clean up stale sessions, rolling them back as needed.
        void CleanupStaleSessions()
        {
            // One try wraps the whole loop, so a rollback that throws also skips every remaining
            // stale session.
            try
            {
                ISessionStorageProvider provider = IxleVanContext.SessionStorageProvider;
                DateTime now = FileSelectorDesigner.GetCurrentTime(772, 774);

                // The cutoff is the current time minus StaleTimeout seconds. For example, a
                // timeout of 600 gives a cutoff ten minutes earlier than the current time.
                foreach (UploadSession session in provider.GetStaleSessions(HeaderParser.AddSecondsTo(ref now, -IxleVanContext.Config.SessionStorageProvider.StaleTimeout, 42, 94)))
                {
                    IxleVanContext.RollbackSession(session);
                }
            }
            catch { }
        }
    }
}

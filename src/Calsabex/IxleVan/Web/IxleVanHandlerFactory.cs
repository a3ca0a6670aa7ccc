using System.Web;
using Calsabex.IxleVan.Web.Handlers;

namespace Calsabex.IxleVan.Web
{
    /// <summary>
    /// Picks the module's handler for a request.
    /// </summary>
    public class IxleVanHandlerFactory : IHttpHandlerFactory
    {
        public IHttpHandler GetHandler(HttpContext context, string requestType, string url, string pathTranslated)
        {
            return GetHandler(context);
        }

        public void ReleaseHandler(IHttpHandler handler)
        {
        }

        /// <summary>
        /// The query value "handler" names the handler; any other value gives the upload handler.
        /// </summary>
        internal static IHttpHandler GetHandler(HttpContext context)
        {
            switch (context.Request.QueryString["handler"])
            {
                case "progress":
                    return new ProgressHandler();
                case "cancel":
                    return new CancelHandler();
                case "session":
                    return new SessionHandler();
                case "blank":
                    return new BlankHandler();
                case "diagnostic":
                    return new DiagnosticHandler();
                case "license":
                    return new LicenseHandler();
                default:
                    return new UploadHandler();
            }
        }
    }
}

using System;
using System.Web;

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

        internal static IHttpHandler GetHandler(HttpContext context)
        {
            throw new NotImplementedException();
        }
    }
}

/*
 * Answers each request with a single string made of a constant prefix, the current request URL cut
 * down to its path, and a constant suffix. The other static members each wrap one framework call
 * on the context, configuration or data objects.
 */
using System;
using System.Data.Common;
using System.Text;
using System.Web;
using System.Web.Configuration;
using System.Web.SessionState;
using Calsabex.IxleVan.Storage;
using Calsabex.IxleVan.Storage.Streams;
using Calsabex.IxleVan.Web.Mvc;

namespace Calsabex.IxleVan.Web.Handlers
{
    public class DiagnosticHandler : IHttpHandler, IReadOnlySessionState, IRequiresSessionState
    {
        public void ProcessRequest(HttpContext context)
        {
            // GetLeftPart(UriPartial.Path) keeps the scheme, host, port and path and drops the
            // query and fragment, so a URL ending in a query string is written without it.
            S3UploadStreamProvider.GetResponse(context, 715, 676).Write(UploadProgressBar.LookupString(1604208112) + LicenseHandler.GetRequestUrl(SqlFileStreamReadStream.GetRequest(context, 200, 183), 286, 286).GetLeftPart(UriPartial.Path) + UploadProgressBar.DecodeString5(1898479332));
        }

        public bool IsReusable
        {
            get
            {
                return true;
            }
        }

        internal static HttpApplicationState GetApplication(HttpContext context, int first, int second)
        {
            return context.Application;
        }

        internal static void ClearParameters(DbParameterCollection parameters, int first, int second)
        {
            parameters.Clear();
        }

        internal static StringBuilder ReplaceChars(StringBuilder builder, char oldChar, char newChar, int first, int second)
        {
            return builder.Replace(oldChar, newChar);
        }

        internal static object GetConfigSection(string sectionName, string path, int first, int second)
        {
            return WebConfigurationManager.GetSection(sectionName, path);
        }

        internal static int ParseInt(string text, int first, int second)
        {
            // int.Parse uses the current culture and throws on null, non-numeric or out-of-range
            // text.
            return int.Parse(text);
        }

        internal static void RemapToHandler(HttpContext context, IHttpHandler handler, int first, int second)
        {
            // RemapHandler throws InvalidOperationException once the pipeline has passed the
            // handler-mapping stage, so it must run early in the request.
            context.RemapHandler(handler);
        }

    }
}

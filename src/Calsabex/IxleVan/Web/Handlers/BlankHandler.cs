/*
 * Serves a fixed response: ProcessRequest sets the response content type through SetContentType
 * and writes one constant string, with no dependence on the request. The static helpers each
 * forward to a single framework call, except GetRequestCollection, which picks a request
 * collection from two integers.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.SessionState;
using Calsabex.IxleVan.Storage;
using Calsabex.IxleVan.Storage.Streams;
using Calsabex.IxleVan.Web.Mvc;

namespace Calsabex.IxleVan.Web.Handlers
{
    public class BlankHandler : IHttpHandler, IReadOnlySessionState, IRequiresSessionState
	{
        public void ProcessRequest(HttpContext context)
        {
            SqlClientReadStream.SetContentType(S3UploadStreamProvider.GetResponse(context, 715, 676), UploadProgressBar.LookupString(1604208113), 200, 134);
            context.Response.Write(UploadProgressBar.DecodeString4(147534869));
        }
        public bool IsReusable
        {
            get
            {
                // The handler keeps no instance fields, so ASP.NET may reuse one instance across
                // requests without carrying state between them.
                return true;
            }
        }

        internal static NameValueCollection GetRequestCollection(HttpRequest request, int first, int second)
        {
            // The XOR of the two arguments selects the source: first 20 and second 6 give 20^6 =
            // 18, which returns the headers, and any other result returns the query string.
            if ((first ^ second) == 18)
            {
                return request.Headers;
            }
            return request.QueryString;
        }

        internal static void WriteText(TextWriter writer, string text, int first, int second)
        {
            writer.Write(text);
        }

        internal static bool EndsWithText(string text, string suffix, int first, int second)
        {
            return text.EndsWith(suffix);
        }

        internal static string DecodeBytes(Encoding encoding, byte[] bytes, int index, int count, int first, int second)
        {
            return encoding.GetString(bytes, index, count);
        }

        internal static HttpCachePolicy GetCachePolicy(HttpResponse response, int first, int second)
        {
            return response.Cache;
        }

        internal static HttpServerUtility GetServer(HttpContext context, int first, int second)
        {
            return context.Server;
        }

        internal static void SetFieldValue(FieldInfo field, object target, object value, int first, int second)
        {
            field.SetValue(target, value);
        }

    }
}

/*
 * Cancels an upload on request. ProcessRequest reads a request id and a session id from the query
 * string, rejects a missing or empty one with status 500, and hands the matching request from the
 * session storage provider to the context's cancel call. The static helpers pass straight through
 * to framework string, culture, URI and XML calls.
 */
using System;
using System.Globalization;
using System.IO;
using System.Web;
using System.Xml;
using Calsabex.IxleVan.Web.Mvc;

namespace Calsabex.IxleVan.Web.Handlers
{
	public class CancelHandler : IHttpHandler
	{
		public void ProcessRequest(HttpContext context)
		{
			string uploadRequestId = context.Request.QueryString[UploadProgressBar.DecodeString(1633892458)];
			string uploadSessionId = context.Request.QueryString[UploadProgressBar.DecodeText(538865090)];
			// Both ids are checked before the lookup, so the provider never receives a null or
			// empty id.
			if (string.IsNullOrEmpty(uploadRequestId))
				throw new HttpException(500, UploadProgressBar.LookupString(1604208030));
			if (string.IsNullOrEmpty(uploadSessionId))
				throw new HttpException(500, UploadProgressBar.DecodeString5(1898479233));
			UploadRequest request = IxleVanContext.SessionStorageProvider.GetRequest(uploadSessionId, uploadRequestId);
			IxleVanContext.CancelRequest(request);
		}
		public bool IsReusable
		{
			get
			{
				// ASP.NET may reuse one instance across requests because the handler holds no
				// per-request fields.
				return true;
			}
		}

		internal static bool StringsEqual(string first, string second, StringComparison comparison, int key1, int key2)
		{
			return string.Equals(first, second, comparison);
		}

		internal static XmlNodeType ReadContentNode(XmlReader reader, int key1, int key2)
		{
			return reader.MoveToContent();
		}

		internal static void LoadDocument(XmlDocument document, Stream stream, int key1, int key2)
		{
			// With no resolver, loading does not fetch external entities or DTDs that the stream
			// refers to.
			document.XmlResolver = null;
			document.Load(stream);
		}

		internal static CultureInfo GetInvariantCulture(int key1, int key2)
		{
			return CultureInfo.InvariantCulture;
		}

		internal static string GetQuery(Uri uri, int key1, int key2)
		{
			return uri.Query;
		}

		internal static int IndexOfWithComparison(string text, string value, StringComparison comparison, int key1, int key2)
		{
			return text.IndexOf(value, comparison);
		}

		internal static int IndexOfText(string text, string value, int key1, int key2)
		{
			return text.IndexOf(value);
		}
	}
}

using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Web.Configuration;
using Calsabex.IxleVan.Configuration;
using Calsabex.IxleVan.Web.Handlers;
using Calsabex.IxleVan.Web.Mvc;

namespace Calsabex.IxleVan.Web.SessionStorage
{
    /// <summary>
    /// Keeps sessions and requests in the visitor's ASP.NET session, through SessionHandler's
    /// actions.
    /// </summary>
    public class SessionStateSessionStorageProvider : ISessionStorageProvider
    {
        public SessionStateSessionStorageProvider(SessionStorageProviderElement settings)
        {
        }

        public void SaveSession(UploadSession session, bool isCreate)
        {
            Invoke(UploadProgressBar.LookupString(1604208062), session);
        }

        public UploadSession GetSession(string uploadSessionId)
        {
            return (UploadSession)Invoke(UploadProgressBar.DecodeString(1633892425), uploadSessionId);
        }

        public void RemoveSession(string uploadSessionId)
        {
            Invoke(UploadProgressBar.DecodeString4(147534913), uploadSessionId);
        }

        public void SaveRequest(UploadRequest request, bool isCreate)
        {
            Invoke(UploadProgressBar.DecodeString5(1898479293), request);
        }

        public UploadRequest GetRequest(string uploadSessionId, string uploadRequestId)
        {
            return (UploadRequest)Invoke(UploadProgressBar.DecodeText(538865134), new string[] { uploadSessionId, uploadRequestId });
        }

        public IEnumerable<UploadRequest> GetRequestsForSession(string uploadSessionId)
        {
            return (IEnumerable<UploadRequest>)Invoke(UploadProgressBar.DecodeString3(191758006), uploadSessionId);
        }

        /// <summary>
        /// The visitor's session ends with its upload sessions, so none is ever stale here.
        /// </summary>
        public IEnumerable<UploadSession> GetStaleSessions(DateTime staleBefore)
        {
            return new UploadSession[0];
        }

        /// <summary>
        /// Runs the action in place where this request holds the visitor's session. Otherwise it
        /// posts it, protected for the action, to this site's SessionHandler with the visitor's
        /// session cookie, and keeps the cookie that comes back for the rest of the request and for
        /// its response.
        /// </summary>
        static object Invoke(string action, object data)
        {
            HttpContext context = HttpContext.Current;

            if (context.Session != null)
                return SessionHandler.InvokeSessionAction(action, data);

            string cookieName = ((SessionStateSection)ConfigurationManager.GetSection(UploadProgressBar.DecodeString(1633892438))).CookieName;
            HttpCookie cookie = context.Items[UploadProgressBar.DecodeString2(1093363763)] as HttpCookie ?? context.Request.Cookies[cookieName];
            string url = VirtualPathUtility.AppendTrailingSlash(context.Request.ApplicationPath) + UploadProgressBar.DecodeString2(1093363762) + "?handler=session&" + UploadProgressBar.DecodeText(538865105) + "=" + action;

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new Uri(context.Request.Url, url));
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            request.CookieContainer = new CookieContainer();
            if (cookie != null)
                request.CookieContainer.Add(request.RequestUri, new Cookie(cookieName, cookie.Value));

            byte[] body = Encoding.UTF8.GetBytes(UploadProgressBar.DecodeString(1633892426) + "=" + HttpUtility.UrlEncode(SessionHandler.ProtectState(SessionHandler.SerializeState(data), action)));
            using (Stream stream = request.GetRequestStream())
                stream.Write(body, 0, body.Length);

            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                Cookie returned = response.Cookies[cookieName];
                if (returned != null)
                    context.Items[UploadProgressBar.DecodeString2(1093363763)] = new HttpCookie(cookieName, returned.Value) { HttpOnly = true };

                return SessionHandler.DeserializeState(SessionHandler.UnprotectState(reader.ReadToEnd(), action));
            }
        }

        internal static void Append(StringBuilder builder, char value, int key1, int key2)
        {
            builder.Append(value);
        }
    }
}

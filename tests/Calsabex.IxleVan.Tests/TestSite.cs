using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.Hosting;
using System.Web.Mvc;
using System.Web.SessionState;
using Calsabex.IxleVan.Web;
using Calsabex.IxleVan.Web.Handlers;
using Strings = Calsabex.IxleVan.Web.Mvc.UploadProgressBar;

// The tests share one site, its visitor's session and Mono's configuration, none of which may be
// used from two threads at once; ASP.NET likewise runs a session's requests one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Calsabex.IxleVan.Tests
{
    /// <summary>
    /// Stands in for the host's worker request: a request with a query, a body and a content type,
    /// of which the host has preloaded the first bytes.
    /// </summary>
    internal class TestWorkerRequest : SimpleWorkerRequest
    {
        private byte[] body;
        private string contentType;
        private int read;
        internal int Preloaded;
        internal Action Midway;

        public TestWorkerRequest(string query, byte[] body, string contentType, TextWriter output)
            : base(Strings.DecodeString2(1093363762), query, output)
        {
            this.body = body;
            this.contentType = contentType;
        }

        public override string GetHttpVerbName() { return body == null ? "GET" : "POST"; }

        public override string GetKnownRequestHeader(int index)
        {
            if (index == HeaderContentLength)
                return body == null ? null : body.Length.ToString();
            return index == HeaderContentType ? contentType : base.GetKnownRequestHeader(index);
        }

        public override byte[] GetPreloadedEntityBody()
        {
            byte[] preloaded = new byte[Math.Min(Preloaded, body.Length)];
            Buffer.BlockCopy(body, 0, preloaded, 0, preloaded.Length);
            read = preloaded.Length;
            return preloaded;
        }

        public override bool IsEntireEntityBodyIsPreloaded() { return false; }

        public override int ReadEntityBody(byte[] buffer, int size)
        {
            if (Midway != null && read > body.Length / 2)
            {
                Midway();
                Midway = null;
            }

            int count = Math.Min(size, body.Length - read);
            Buffer.BlockCopy(body, read, buffer, 0, count);
            read += count;
            return count;
        }
    }

    /// <summary>
    /// The example site's configuration, hosted in its own application domain as ASP.NET hosts it;
    /// the tests' requests run there, through the module, with one visitor's session.
    /// </summary>
    public partial class TestSite : MarshalByRefObject
    {
        internal static TestSite Site { get { return Hosted.Site; } }

        static class Hosted
        {
            internal static readonly TestSite Site = Create();
        }
        private readonly SessionStateItemCollection visitor = new SessionStateItemCollection();
        private IxleVanModule module;

        static TestSite Create()
        {
            string root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "site");
            Directory.CreateDirectory(Path.Combine(root, "bin"));
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
                File.Copy(file, Path.Combine(root, "bin", Path.GetFileName(file)), true);

            return (TestSite)ApplicationHost.CreateApplicationHost(typeof(TestSite), "/", root);
        }

        public override object InitializeLifetimeService() { return null; }

        internal HttpContext NewContext(TestWorkerRequest worker)
        {
            HttpContext context = new HttpContext(worker);
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("visitor", visitor, new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            HttpContext.Current = context;

            if (module == null)
            {
                module = new IxleVanModule();
                module.Init(new HttpApplication());
            }

            return context;
        }

        /// <summary>
        /// Runs a handler request as the site joins it: the module remaps it in BeginRequest.
        /// </summary>
        public string Run(string query, byte[] body, string contentType)
        {
            StringWriter output = new StringWriter();
            HttpContext context = NewContext(new TestWorkerRequest(query, body, contentType, output));

            try
            {
                typeof(IxleVanModule).GetMethod("context_BeginRequest", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(module, new object[] { null, EventArgs.Empty });
                context.Handler.ProcessRequest(context);
            }
            catch (HttpException ex)
            {
                return "HTTP " + ex.GetHttpCode();
            }

            context.Response.Flush();
            return output.ToString();
        }

        public string Run(string query)
        {
            return Run(query, null, null);
        }

        /// <summary>
        /// Uploads the body through the module's processing, behind its IsUploadRequest check, and
        /// cancels the request midway when asked. Gives the error's type, the saved request, each
        /// file's stored bytes (null once removed) and the page's form.
        /// </summary>
        public object[] Upload(string query, byte[] body, string contentType, bool cancelMidway)
        {
            TestWorkerRequest worker = new TestWorkerRequest(query, body, contentType, TextWriter.Null) { Preloaded = 1000 };
            HttpContext context = NewContext(worker);
            string error = null;

            if (cancelMidway)
                worker.Midway = () => IxleVanContext.CancelRequest(new UploadRequest(context.Request.QueryString["uploadSessionId"], context.Request.QueryString["uploadRequestId"], 0, null));

            try
            {
                module.ProcessUpload(context);
            }
            catch (Exception ex)
            {
                error = ex.GetType().Name;
                context.AddError(ex);
                typeof(IxleVanModule).GetMethod("context_Error", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(module, new object[] { null, EventArgs.Empty });
            }

            UploadRequest request = IxleVanContext.SessionStorageProvider.GetRequest(context.Request.QueryString["uploadSessionId"], context.Request.QueryString["uploadRequestId"]);
            NameValueCollection form = context.Request.Form;
            List<object> result = new List<object> { error, request.Serialize(), string.Join("&", Array.ConvertAll(form.AllKeys, key => key + "=" + form[key])) };

            foreach (UploadedFile file in request.Files)
            {
                try
                {
                    result.Add(((MemoryStream)request.UploadStreamProvider.GetReadStream(file)).ToArray());
                }
                catch (KeyNotFoundException)
                {
                    result.Add(null);
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Binds an action's UploadSession parameter for a request with this query, through the
        /// binder that IxleVanModule.Init registers; gives the bound session's id.
        /// </summary>
        public string Bind(string query)
        {
            NewContext(new TestWorkerRequest(query, null, null, TextWriter.Null));
            ModelBindingContext binding = new ModelBindingContext { ValueProvider = new NameValueCollectionValueProvider(HttpUtility.ParseQueryString(query), CultureInfo.InvariantCulture) };
            UploadSession session = (UploadSession)ModelBinders.Binders[typeof(UploadSession)].BindModel(new ControllerContext(), binding);
            return session == null ? null : session.UploadSessionId;
        }

        /// <summary>
        /// Protects state for a SessionHandler action, and reads it back, with the site's machine key.
        /// </summary>
        public string ProtectState(string data, string action) { return SessionHandler.ProtectState(data, action); }

        public string UnprotectState(string data, string action) { return SessionHandler.UnprotectState(data, action); }

        /// <summary>
        /// The saved session, as its serialized text crosses to the tests' domain.
        /// </summary>
        public string GetSession(string uploadSessionId)
        {
            NewContext(new TestWorkerRequest("", null, null, TextWriter.Null));
            return IxleVanContext.SessionStorageProvider.GetSession(uploadSessionId).Serialize();
        }
    }
}

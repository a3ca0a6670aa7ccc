using System;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Text;
using System.Web;

namespace Calsabex.IxleVan.Web
{
    /// <summary>
    /// The upload POST as the module reads it: its body is read once, through its worker request,
    /// and the page then gets the rebuilt body without the files.
    /// </summary>
    public class UploadHttpRequest
    {
        private HttpRequest request;
        private HttpWorkerRequest workerRequest;
        private NameValueCollection form = new NameValueCollection();

        internal UploadHttpRequest(HttpContext context)
        {
            request = context.Request;
            workerRequest = (HttpWorkerRequest)((IServiceProvider)context).GetService(typeof(HttpWorkerRequest));
        }

        public string ContentType
        {
            get { return request.ContentType; }
        }

        public Encoding ContentEncoding
        {
            get { return request.ContentEncoding; }
        }

        public HttpWorkerRequest WorkerRequest
        {
            get { return workerRequest; }
        }

        public NameValueCollection Headers
        {
            get { return request.Headers; }
        }

        /// <summary>
        /// The upload's form fields, as the reader finds them.
        /// </summary>
        public NameValueCollection Form
        {
            get { return form; }
        }

        /// <summary>
        /// Makes the rebuilt body the request's input, and the fields read from the upload its
        /// form. System.Web has no public way to do either, so Mono's own fields are set.
        /// </summary>
        internal void SetRequestBody(string body)
        {
            Type type = typeof(HttpRequest);
            NameValueCollection pageForm = (NameValueCollection)Activator.CreateInstance(type.Assembly.GetType("System.Web.WebROCollection"), true);

            pageForm.Add(form);
            type.GetField("form", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(request, pageForm);
            type.GetField("input_stream", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(request, new MemoryStream(ContentEncoding.GetBytes(body), false));
        }
    }
}

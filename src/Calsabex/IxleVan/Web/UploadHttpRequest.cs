using System;
using System.Collections.Specialized;
using System.Text;
using System.Web;

namespace Calsabex.IxleVan.Web
{
    /// <summary>
    /// The upload POST as the module reads it.
    /// </summary>
    public class UploadHttpRequest
    {
        public string ContentType
        {
            get { throw new NotImplementedException(); }
        }

        public Encoding ContentEncoding
        {
            get { throw new NotImplementedException(); }
        }

        public HttpWorkerRequest WorkerRequest
        {
            get { throw new NotImplementedException(); }
        }

        public NameValueCollection Headers
        {
            get { throw new NotImplementedException(); }
        }

        public NameValueCollection Form
        {
            get { throw new NotImplementedException(); }
        }

        internal void SetRequestBody(string body)
        {
            throw new NotImplementedException();
        }
    }
}

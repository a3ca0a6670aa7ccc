using System.Web;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Security.Cryptography;

namespace Calsabex.Blobify.Abstract
{
    /// <summary>
    /// Class to roundtrip S3 part information as XML.
    /// </summary>
    public class S3BlobPartInfo : RestBlobPartInfo
    {
        private string _etag;

        /// <summary>
        /// The part's ETag.
        /// </summary>
        public string ETag
        {
            get { return _etag; }
            // The setter is internal, so only code in this assembly can assign the ETag. Callers
            // elsewhere see it as read-only, and it stays null until it is set.
            internal set { _etag = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="S3BlobPartInfo"/> class.
        /// </summary>
        public S3BlobPartInfo() { }
    }
}

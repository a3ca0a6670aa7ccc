/*
 * Holds metadata for a blob stored in parts: a list of part descriptors of a RestBlobPartInfo
 * subtype, an upload identifier, an optional expiry and HTTP-style content headers. UploadId can
 * be set only inside the assembly, while the header fields are freely settable.
 */
using System;
using System.Collections.Generic;

namespace Calsabex.Blobify.Abstract
{
    public class RestBlobInfo<TBlobPartInfo> : BlobInfo where TBlobPartInfo : RestBlobPartInfo
    {
        private List<TBlobPartInfo> parts;
        private string uploadId;
        private DateTime? expires;
        private string cacheControl;
        private string contentType;
        private string contentDisposition;
        private string contentEncoding;

        public List<TBlobPartInfo> Parts
        {
            get { return parts; }
        }

        public string UploadId
        {
            get { return uploadId; }
            internal set { uploadId = value; }
        }

        public DateTime? Expires
        {
            get { return expires; }
            set { expires = value; }
        }

        public string CacheControl
        {
            get { return cacheControl; }
            set { cacheControl = value; }
        }

        public string ContentType
        {
            get { return contentType; }
            set { contentType = value; }
        }

        public string ContentDisposition
        {
            get { return contentDisposition; }
            set { contentDisposition = value; }
        }
        
        public string ContentEncoding
        {
            get { return contentEncoding; }
            set { contentEncoding = value; }
        }

        public RestBlobInfo()
        {
            // The list is created here and exposed by Parts without a setter, so callers add to
            // this one list and it is never null after construction.
            parts = new List<TBlobPartInfo>();
        }
    }
}

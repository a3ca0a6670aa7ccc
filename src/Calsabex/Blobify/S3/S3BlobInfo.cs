using System.Resources;
using Calsabex.Blobify.Abstract;
using System.Security.Cryptography.Xml;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Calsabex.Blobify.S3
{
    /// <summary>
    /// Class to roundtrip S3 blob information as XML.
    /// </summary>
    public class S3BlobInfo : RestBlobInfo<S3BlobPartInfo>
    {
        /// <summary>
        /// Plain backing fields with no validation. Any enum value, including an undefined one, is
        /// stored and returned exactly as given.
        /// </summary>
        private S3CannedAcl _cannedAcl;
        private S3StorageClass _storageClass;

        /// <summary>
        /// The Canned ACL to use with this blob.
        /// </summary>
        public S3CannedAcl CannedAcl
        {
            get { return _cannedAcl; }
            set { _cannedAcl = value; }
        }

        /// <summary>
        /// The Storage Class to use with this blob.
        /// </summary>
        public S3StorageClass StorageClass
        {
            // A blob's storage class stays at the enum's default value until it is assigned.
            get { return _storageClass; }
            set { _storageClass = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="S3BlobInfo"/> class.
        /// </summary>
        public S3BlobInfo() { }
    }
}

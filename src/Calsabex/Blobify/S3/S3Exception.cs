using System;
using System.Web;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;

namespace Calsabex.Blobify.S3
{
    /// <summary>
    /// An S3 response error.
    /// </summary>
    public class S3Exception : Exception
    {
        private string _code;
        private string _responseXml;

        /// <summary>
        /// The Amazon Error Code
        /// </summary>
        public string Code
        {
            get { return _code; }
            // Code and ResponseXml can be set only through the constructor, so they never change
            // after the exception is created.
            private set { _code = value; }
        }

        /// <summary>
        /// The response XML.
        /// </summary>
        public string ResponseXml
        {
            get { return _responseXml; }
            private set { _responseXml = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="S3Exception"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="code">The Amazon Error Code.</param>
        /// <param name="responseXml">The response XML.</param>
        /// <param name="innerException">The inner exception.</param>
        public S3Exception(string message, string code, string responseXml, Exception innerException)
            : base(message, innerException)
        {
            // Both values are stored as given, null included. The message and inner exception go
            // to the base Exception.
            Code = code;
            ResponseXml = responseXml;
        }

        /// <summary>
        /// key1 XOR key2 selects the value: 18 gives the request path, 17 its content type.
        /// </summary>
        internal static string GetRequestPath(HttpRequest request, int key1, int key2)
        {
            if ((key1 ^ key2) == 17)
                return request.ContentType;

            return request.Path;
        }
    }
}

/*
 * Abstract base for a blob part's identifier and length, both settable only inside the assembly.
 */
namespace Calsabex.Blobify.Abstract
{
    public abstract class RestBlobPartInfo
    {
        private string partId;
        private int length;

        public string PartId
        {
            get { return partId; }
            internal set { partId = value; }
        }

        public int Length
        {
            get { return length; }
            internal set { length = value; }
        }

        protected RestBlobPartInfo()
        {
        }

        /// <summary>
        /// Ignores both arguments and returns HttpContext.Current, which is null outside a request.
        /// </summary>
        internal static System.Web.HttpContext GetCurrentHttpContext(int key1, int key2)
        {
            return System.Web.HttpContext.Current;
        }
    }
}

namespace Calsabex.Blobify.Abstract
{
    /// <summary>
    /// Abstract with a protected constructor, so parts exist only as derived types. PartId and
    /// Length are set only inside this assembly.
    /// </summary>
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
    }
}

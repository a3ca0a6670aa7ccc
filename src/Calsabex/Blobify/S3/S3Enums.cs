namespace Calsabex.Blobify.S3
{
    /// <summary>
    /// The access policy given to a stored blob.
    /// </summary>
    public enum S3CannedAcl
    {
    }

    /// <summary>
    /// The storage class of a stored blob.
    /// </summary>
    public enum S3StorageClass
    {
    }
}

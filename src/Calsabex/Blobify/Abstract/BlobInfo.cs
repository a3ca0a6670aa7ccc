using System.ComponentModel;

namespace Calsabex.Blobify.Abstract
{
    /// <summary>
    /// The base of the blob metadata classes.
    /// </summary>
    public class BlobInfo
    {
        internal static string GetPropertyName(PropertyDescriptor property, int key1, int key2)
        {
            return property.Name;
        }
    }
}

using System.ComponentModel;
using System.Web;

namespace Calsabex.IxleVan.Storage
{
	internal abstract class UploadStreamProviderBase
	{
		internal static object GetPropertyValue(PropertyDescriptor property, object component, int key1, int key2)
		{
			return property.GetValue(component);
		}
	}

	internal static class S3UploadStreamProvider
	{
		internal static HttpResponse GetResponse(HttpContext context, int key1, int key2)
		{
			return context.Response;
		}
	}
}

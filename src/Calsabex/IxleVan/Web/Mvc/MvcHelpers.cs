using System;
using System.Collections;
using System.Web;

namespace Calsabex.IxleVan.Web.Mvc
{
	internal static class UploadConnector
	{
		internal static IDictionary GetItems(HttpContext context, int key1, int key2)
		{
			return context.Items;
		}
	}

	internal static class UploadProgressDisplay
	{
		internal static string ResolveUrl(string url, string applicationPath, int key1, int key2)
		{
			return VirtualPathUtility.ToAbsolute(url, applicationPath);
		}
	}

	/// <summary>
	/// Creates the model binder that binds an action's UploadSession parameter.
	/// </summary>
	public static class UploadSessionModelBinderFactory
	{
		public static object CreateInstance()
		{
			throw new NotImplementedException();
		}
	}
}

using System.Collections;
using System.Web;
using System.Web.Mvc;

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
			return new UploadSessionModelBinder();
		}

		/// <summary>
		/// Binds the session that the request's uploadSessionId value names, the name that
		/// ProgressHandler reads; a request that names none binds null.
		/// </summary>
		private sealed class UploadSessionModelBinder : IModelBinder
		{
			public object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
			{
				ValueProviderResult id = bindingContext.ValueProvider.GetValue("uploadSessionId");
				return id == null ? null : IxleVanContext.SessionStorageProvider.GetSession(id.AttemptedValue);
			}
		}
	}
}

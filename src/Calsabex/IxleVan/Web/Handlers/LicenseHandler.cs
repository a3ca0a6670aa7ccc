/*
 * Builds one HTTP response from strings fetched by numeric key, mixed with the module's evaluation
 * flag, the configured brand corner, the executing assembly's version and a web resource URL. The
 * static helpers below are thin wrappers whose two integer arguments are ignored.
 */
using System;
using System.Data.SqlClient;
using System.Reflection;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using App.Uploads;
using Calsabex.IxleVan.Storage.Streams;
using Calsabex.IxleVan.Web.Mvc;

namespace Calsabex.IxleVan.Web.Handlers
{
	public class LicenseHandler : IHttpHandler, IReadOnlySessionState, IRequiresSessionState
	{
		#region IHttpHandler Members

		/// <summary>
		/// Returning true lets ASP.NET reuse one instance across requests, which is possible
		/// because the handler keeps no fields.
		/// </summary>
		public bool IsReusable
		{
			get { return true; }
		}

		public void ProcessRequest(HttpContext context)
		{
			// Set before any Write so the header goes out with the body.
			context.Response.ContentType = UploadProgressBar.LookupString(1604208127);

			// BottomRight selects key 1604208124 and any other brand location selects 1604208125;
			// a throwaway Page is created only to reach ClientScript for the resource URL.
			context.Response.Write(UploadProgressBar.DecodeText(538865059) + PathHelper.ResolvePath(IxleVanModule.IsEvaluation.ToString(), 1010, 1003) + UploadProgressBar.LookupString(1604208126) + (IxleVanContext.Config.BrandLocation == BrandLocation.BottomRight ? UploadProgressBar.LookupString(1604208124) : UploadProgressBar.LookupString(1604208125)) + UploadProgressBar.DecodeString5(1898479333) + Assembly.GetExecutingAssembly().GetName().Version.ToString() + UploadProgressBar.DecodeString3(191758061) + new Page().ClientScript.GetWebResourceUrl(typeof(LicenseHandler), UploadProgressBar.DecodeString3(191758060)) + UploadProgressBar.DecodeString4(147534867));
		}
		#endregion
	
		/// <summary>
		/// Neither key argument affects the result.
		/// </summary>
		internal static bool IsNullOrEmpty(string value, int key1, int key2)
		{
			return string.IsNullOrEmpty(value);
		}

		internal static Type GetAssemblyType(Assembly assembly, string typeName, int key1, int key2)
		{
			return assembly.GetType(typeName);
		}

		internal static string GetUniqueId(Control control, int key1, int key2)
		{
			return control.UniqueID;
		}

		internal static Uri GetRequestUrl(HttpRequest request, int key1, int key2)
		{
			return request.Url;
		}
	}
}

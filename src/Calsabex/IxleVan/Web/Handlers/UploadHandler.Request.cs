using System.Web;
using System.Web.UI.WebControls;

namespace Calsabex.IxleVan.Web.Handlers
{
	public partial class UploadHandler
	{
		/// <summary>
		/// Answers an upload POST that the module has processed with that request's state.
		/// </summary>
		public void ProcessRequest(HttpContext context)
		{
			ProgressHandler.WriteRequest(context, IxleVanContext.SessionStorageProvider.GetRequest(context.Request.QueryString["uploadSessionId"], context.Request.QueryString["uploadRequestId"]));
		}

		internal static void SetCssClass(WebControl control, string cssClass, int key1, int key2)
		{
			control.CssClass = cssClass;
		}
	}
}

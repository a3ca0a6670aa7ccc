using System;
using System.Web;
using System.Web.UI.WebControls;

namespace Calsabex.IxleVan.Web.Handlers
{
	public partial class UploadHandler
	{
		public void ProcessRequest(HttpContext context)
		{
			throw new NotImplementedException();
		}

		internal static void SetCssClass(WebControl control, string cssClass, int key1, int key2)
		{
			control.CssClass = cssClass;
		}
	}
}

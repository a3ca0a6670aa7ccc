using System;
using System.Web.UI;

namespace App.Uploads
{
	internal static partial class ProgressScripts
	{
		internal static void RenderScripts(HtmlTextWriter writer, bool addScriptTags)
		{
			throw new NotImplementedException();
		}

		private static void OnPreRenderComplete(object sender, EventArgs e)
		{
			throw new NotImplementedException();
		}
	}
}

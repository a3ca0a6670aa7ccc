using System;
using System.IO;
using System.Linq;
using System.Web.UI;

namespace App.Uploads
{
	internal static partial class ProgressScripts
	{
		/// <summary>
		/// Writes the queued scripts by their order; OrderBy is stable, so scripts of one order
		/// keep the order they were queued in.
		/// </summary>
		internal static void RenderScripts(HtmlTextWriter writer, bool addScriptTags)
		{
			if (addScriptTags)
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Type, "text/javascript");
				writer.RenderBeginTag(HtmlTextWriterTag.Script);
			}

			foreach (RenderHelper script in GetScriptList().OrderBy(item => item.Order))
				writer.Write(script.Script);

			if (addScriptTags)
				writer.RenderEndTag();
		}

		/// <summary>
		/// Hooked on the page by AddScriptEntry: registers the queued scripts as one startup
		/// script of the page, under a fixed key, so a later call registers nothing more.
		/// </summary>
		private static void OnPreRenderComplete(object sender, EventArgs e)
		{
			StringWriter script = new StringWriter();
			RenderScripts(new HtmlTextWriter(script), false);
			RenderTemplate((Page)sender, (Page)sender, typeof(ProgressScripts), Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString4(147534851), script.ToString(), true);
		}
	}
}

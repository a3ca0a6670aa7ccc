/*
 * Defines a marker control whose tag name and client marker class name come from lookups on
 * Mvc.UploadProgressBar. In design mode it puts a style entry into Style before the base writes
 * attributes. At run time it writes an extra style attribute straight to the writer after the base
 * call.
 */
using System.ComponentModel;
using System.Drawing;
using System.Web.UI;
using Calsabex.IxleVan.Configuration;
using Calsabex.IxleVan.Web.Mvc;

namespace Calsabex.IxleVan.Web.Controls
{
	/// <summary>
	/// Renders an upload progress bar control, whose width is bound client-side to the upload progress
	/// </summary>
	[Description("Displays an upload progress bar element")]
	[ToolboxData("<{0}:UploadProgressBar runat=\"server\" style=\"background-color:#00ee00; width:0; height:1.5em;\" />")]
	[ToolboxBitmap(typeof(UploadProgressBar), "UploadProgressBar.png")]
	public class UploadProgressBar : MarkerControlBase
	{
		public UploadProgressBar()
			: base(Mvc.UploadProgressBar.DecodeString5(1898479356))
		{
		}

		protected override string MarkerClassName
		{
			get { return Mvc.UploadProgressBar.DecodeString2(1093363834); }
		}

		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			// The base call writes the Style collection, so this entry must be set before it to
			// reach the designer output.
			if (DesignMode)
				Style[Mvc.UploadProgressBar.DecodeString5(1898479359)] = Mvc.UploadProgressBar.DecodeText(538865060);

			base.AddAttributesToRender(writer);

			if (!DesignMode)
			{
				// It is written to the writer rather than to Style, so it lands in this render
				// without entering the control's Style collection.
				writer.AddStyleAttribute(Mvc.UploadProgressBar.DecodeString2(1093363833), Mvc.UploadProgressBar.LookupString(1604208100));
			}
		}

		protected override string DesignContent
		{
			get { return null; }
		}
	}
}

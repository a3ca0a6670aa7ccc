/*
 * Gives web controls a shared base that registers them with ProgressScripts during init, except
 * MarkerControlBase subclasses, and routes pre-render and render through the ParserHelpers element
 * wrapper. Its IRenderableControl members expose the client ID, the control itself as host, and
 * the upload control ProgressScripts finds as parent.
 */
using System;
using System.Runtime.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;

using App.Uploads;

namespace Calsabex.IxleVan.Web.Controls
{
	/// <summary>
	/// Base class for public Web Control infrastructure.
	/// </summary>
	public abstract class WebControlBase : WebControl, IRenderableControl
	{
		public WebControlBase() {}
		
		public WebControlBase(string tag) : base(tag) {}

		#region IRenderableControl Members

		string IRenderableControl.Key
		{
			get { return ClientID; }
		}

		void IRenderableControl.AddAttributesToRender(HtmlTextWriter writer, string cssClass, string status)
		{
			// The CSS class is added before the base attributes are written.
			ProgressScripts.AddCssClass(this, cssClass);
			AddAttributesToRender(writer);
		}

		Control IRenderableControl.HostControl
		{
			get { return this; }
		}

		IRenderableControl IRenderableControl.Parent
		{
			// Null when the found control is not an IRenderableControl.
			get { return ProgressScripts.FindUploadControl(this) as IRenderableControl; }
		}
		#endregion

		#region Web Control overrides

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);

			if (!(this is MarkerControlBase))
			{
				ProgressScripts.RegisterControl(this);
			}
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			// Pre-render passes no writer.
			ParserHelpers.WrapElement(this).Render(this);
		}

		protected override void Render(HtmlTextWriter writer)
		{
			ParserHelpers.WrapElement(this).Render(this, writer);
		}

		#endregion

		/// <summary>
		/// The two trailing int arguments are ignored.
		/// </summary>
		internal static void AddSerializedValue(SerializationInfo info, string name, object value, Type type, int unused1, int unused2) 
		{ 
			info.AddValue(
				name, 
				value, 
				type
			); 
		}

		/// <summary>
		/// Trailing ints are ignored.
		/// </summary>
		internal static string SubstringFrom(string value, int startIndex, int unused1, int unused2) 
		{ 
			return value.Substring(startIndex); 
		}
	}
}

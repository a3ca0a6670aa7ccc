using System.Web.UI;
using App.Uploads;

namespace Calsabex.IxleVan.Web.Mvc
{
	/// <summary>
	/// The base of the MVC upload markers.
	/// </summary>
	public abstract class MarkerComponentBase : ITemplateBinding
	{
		private string tagName;

		protected MarkerComponentBase(string tag)
		{
			tagName = tag;
		}

		protected abstract string MarkerClassName { get; }

		/// <summary>
		/// Renders the marker into the writer, as a WebForms marker control renders in its page.
		/// A marker queues no script data, so there is no pre-render step.
		/// </summary>
		public void Render(HtmlTextWriter writer)
		{
			ParserHelpers.WrapElement(this).Render(this, writer);
		}

		protected virtual void AddAttributesToRender(HtmlTextWriter writer, string className, string defaultStyle)
		{
			ProgressScripts.WriteControlAttributes(writer, null, className, defaultStyle, null);
		}

		/// <summary>
		/// As in MarkerControlBase, but with no Control, design-time content or template.
		/// </summary>
		string ITemplateBinding.MarkerClassName
		{
			get { return MarkerClassName; }
		}

		string ITemplateBinding.TagName
		{
			get { return tagName; }
		}

		string ITemplateBinding.DesignContent
		{
			get { return null; }
		}

		Template ITemplateBinding.Template
		{
			get { return null; }
		}

		string IRenderableControl.Key
		{
			get { return null; }
		}

		Control IRenderableControl.HostControl
		{
			get { return null; }
		}

		IRenderableControl IRenderableControl.Parent
		{
			get { return null; }
		}

		void IRenderableControl.AddAttributesToRender(HtmlTextWriter writer, string cssClass, string style)
		{
			AddAttributesToRender(writer, cssClass, style);
		}
	}
}

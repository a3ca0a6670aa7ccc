using System.Web.UI;
using System.Xml;
using Calsabex.IxleVan.Web.Mvc;

namespace Calsabex.IxleVan.Web.Controls
{
	/// <summary>
	/// Represents a base class for upload marker controls
	/// </summary>
	[ParseChildren(false)]
	public abstract class MarkerControlBase : WebControlBase, App.Uploads.ITemplateBinding, App.Uploads.IRenderableControl
	{
		/// <summary>
		/// Gets the rendered javascript class name of the marker element
		/// </summary>
		protected abstract string MarkerClassName
		{
			get;
		}

		/// <summary>
		/// Gets the content to be used at design time
		/// </summary>
		protected abstract string DesignContent
		{
			get;
		}

		string App.Uploads.ITemplateBinding.MarkerClassName
		{
			get { return MarkerClassName; }
		}

		string App.Uploads.ITemplateBinding.TagName
		{
			get { return TagName; }
		}

		string App.Uploads.ITemplateBinding.DesignContent
		{
			get { return DesignContent; }
		}

		Template App.Uploads.ITemplateBinding.Template
		{
			// Each read creates a new template that renders this control's contents into whichever
			// writer it receives.
			get { return Template.Create(writer => RenderContents(writer)); }
		}

		public MarkerControlBase()
			: this(Mvc.UploadProgressBar.LookupString(1604208101))
		{
		}

		public MarkerControlBase(string tag)
			: base(tag)
		{
		}

		internal static bool AdvanceToSibling(XmlReader reader, string name, int key1, int key2)
		{
			return reader.ReadToNextSibling(name);
		}
	}
}

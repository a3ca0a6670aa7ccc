using System;
using System.Web.UI;

namespace Calsabex.IxleVan.Web.Mvc
{
	/// <summary>
	/// The base of the MVC upload markers.
	/// </summary>
	public abstract class MarkerComponentBase
	{
		private string tagName;

		protected MarkerComponentBase(string tag)
		{
			tagName = tag;
		}

		protected abstract string MarkerClassName { get; }

		protected virtual void AddAttributesToRender(HtmlTextWriter writer, string className, string defaultStyle)
		{
			throw new NotImplementedException();
		}
	}
}

using System.Web.UI;

/// <summary>
/// A control that contains other upload controls; ConnectionHelper renders it.
/// </summary>
internal interface ContainerControl : App.Uploads.IRenderableControl
{
}

internal static class CspConfigurator
{
	internal static void AddAttribute(HtmlTextWriter writer, string name, string value, int key1, int key2)
	{
		writer.AddAttribute(name, value);
	}

	internal static void RenderEndTag(HtmlTextWriter writer, int key1, int key2)
	{
		writer.RenderEndTag();
	}
}

#region Using Directives

using Calsabex.IxleVan.Web.Controls.Design;

#endregion

namespace Calsabex.IxleVan.Web.Mvc
{
	/// <summary>
	/// Used to render the upload progress bar, and provide info about the progress bar like status.
	/// </summary>
	public partial class UploadProgressBar : MarkerComponentBase
	{
	}
}

#region Using Directives

using System.Configuration.Provider;
using System.Web;
using System.Web.Configuration;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml.XPath;
using Calsabex.IxleVan;
using Calsabex.IxleVan.Configuration;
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

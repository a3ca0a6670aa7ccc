using System.Web.UI;
using System.Web.UI.WebControls;
using Calsabex.IxleVan;
using System.Web.Mvc;
using System.Web.Script.Serialization;

namespace Calsabex.IxleVan.Web.Mvc
{
	public partial class UploadProgressBar : MarkerComponentBase
	{
	}
}

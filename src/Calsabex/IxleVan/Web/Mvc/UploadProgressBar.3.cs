using System.Web.UI;
using System.Xml.XPath;
using System.Web;

using Calsabex.IxleVan.Configuration; using System.Web.Configuration;

namespace Calsabex.IxleVan.Web.Mvc
{
	public partial class UploadProgressBar : MarkerComponentBase
	{
	}
}

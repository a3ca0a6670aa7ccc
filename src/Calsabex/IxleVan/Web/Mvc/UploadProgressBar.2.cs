namespace Calsabex.IxleVan.Web.Mvc
{
using System.Configuration.Provider;
using System.Web.UI;

public partial class UploadProgressBar : MarkerComponentBase
{
}
}

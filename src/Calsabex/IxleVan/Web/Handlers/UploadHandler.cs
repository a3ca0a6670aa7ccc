/*
 * HTTP handler with read-only session access whose instance ASP.NET may reuse across requests.
 */
using System.Web;
using System.Web.SessionState;
using System.Web.Security;

namespace Calsabex.IxleVan.Web.Handlers
{
	public partial class UploadHandler : IHttpHandler, IReadOnlySessionState
	{
		public bool IsReusable
		{
			get { return true; }
		}
	}
}

using System;

namespace Calsabex.IxleVan.Web
{
	/// <summary>
	/// Signals that the client dropped its connection partway through an upload, as distinct from
	/// other upload failures.
	/// </summary>
	public class UploadDisconnectedException : Exception
	{
		public UploadDisconnectedException()
			: base()
		{
		}
	}
}

/*
 * Parameterless exception type plus a helper returning a control's UniqueID; both integer keys go
 * unused.
 */
using System;

namespace Calsabex.IxleVan.Web
{
	public class UploadDisconnectedException : Exception
	{
		public UploadDisconnectedException()
			: base()
		{
		}

		internal static string GetUniqueId(System.Web.UI.Control control, int key1, int key2)
		{
			return control.UniqueID;
		}
	}
}

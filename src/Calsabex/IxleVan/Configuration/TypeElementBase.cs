using System.Configuration;
using System.Web.UI;

namespace Calsabex.IxleVan.Configuration
{
	/// <summary>
	/// A configuration element that names the type the program creates for it.
	/// </summary>
	public class TypeElementBase : ConfigurationElement
	{
		[ConfigurationProperty("type")]
		public string Type
		{
			get { return (string)this["type"]; }
		}

		internal static bool AreEqual(string first, string second, int key1, int key2)
		{
			return string.Equals(first, second);
		}
	}

	/// <summary>
	/// Names the session storage provider and its settings.
	/// </summary>
	public class SessionStorageProviderElement : TypeElementBase
	{
		/// <summary>
		/// Seconds after its last update at which a session counts as stale.
		/// </summary>
		[ConfigurationProperty("staleTimeout", DefaultValue = 3600)]
		public int StaleTimeout
		{
			get { return (int)this["staleTimeout"]; }
		}

		/// <summary>
		/// The name of the connection string, in web.config's connectionStrings, of a database provider.
		/// </summary>
		[ConfigurationProperty("connectionStringName")]
		public string ConnectionStringName
		{
			get { return (string)this["connectionStringName"]; }
		}

		/// <summary>
		/// The table of a database provider.
		/// </summary>
		[ConfigurationProperty("table", DefaultValue = "UploadSessions")]
		public string Table
		{
			get { return (string)this["table"]; }
		}

		internal static string GetControlId(Control control, int key1, int key2)
		{
			return control.ID;
		}
	}

	/// <summary>
	/// Names an upload profile's stream provider.
	/// </summary>
	public class UploadStreamProviderElement : TypeElementBase
	{
		internal static string GetPostBackReference(ClientScriptManager clientScript, Control control, string argument, int key1, int key2)
		{
			return clientScript.GetPostBackEventReference(control, argument);
		}
	}
}

using System.Configuration;
using System.Web.UI.WebControls;
using Calsabex.IxleVan.Web;

namespace Calsabex.IxleVan.Configuration
{
	/// <summary>
	/// The module's section of web.config.
	/// </summary>
	public class IxleVanSection : ConfigurationSection
	{
		[ConfigurationProperty("attachEvent")]
		public string AttachEvent
		{
			get { return (string)this["attachEvent"]; }
		}

		[ConfigurationProperty("handleRequests", DefaultValue = true)]
		public bool HandleRequests
		{
			get { return (bool)this["handleRequests"]; }
		}

		[ConfigurationProperty("brandLocation", DefaultValue = BrandLocation.Inline)]
		public BrandLocation BrandLocation
		{
			get { return (BrandLocation)this["brandLocation"]; }
		}

		[ConfigurationProperty("uploadProfiles")]
		public UploadProfileElementCollection UploadProfiles
		{
			get { return (UploadProfileElementCollection)this["uploadProfiles"]; }
		}

		[ConfigurationProperty("sessionStorageProvider")]
		public SessionStorageProviderElement SessionStorageProvider
		{
			get { return (SessionStorageProviderElement)this["sessionStorageProvider"]; }
		}

		internal static string GetCssClass(WebControl control, int key1, int key2)
		{
			return control.CssClass;
		}
	}

	/// <summary>
	/// The upload profiles, by name.
	/// </summary>
	public class UploadProfileElementCollection : ConfigurationElementCollection
	{
		public new UploadProfileElement this[string name]
		{
			get { return (UploadProfileElement)BaseGet(name); }
		}

		protected override ConfigurationElement CreateNewElement()
		{
			return new UploadProfileElement();
		}

		protected override object GetElementKey(ConfigurationElement element)
		{
			return ((UploadProfileElement)element).Name;
		}
	}
}

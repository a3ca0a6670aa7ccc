using System.Collections;
using System.Configuration;
using System.Xml;
using App.Uploads;
using Calsabex.IxleVan.Storage;

namespace Calsabex.IxleVan.Configuration
{
	/// <summary>
	/// An upload profile: where its files go and how they are filtered.
	/// </summary>
	public class UploadProfileElement : ConfigurationElement
	{
		private IUploadStreamProvider uploadStreamProvider;
		private IUploadFilter uploadFilter;

		[ConfigurationProperty("name", IsKey = true, IsRequired = true)]
		public string Name
		{
			get { return (string)this["name"]; }
		}

		[ConfigurationProperty("allowPartialError", DefaultValue = false)]
		public bool AllowPartialError
		{
			get { return (bool)this["allowPartialError"]; }
		}

		[ConfigurationProperty("documentDomain")]
		public string DocumentDomain
		{
			get { return (string)this["documentDomain"]; }
		}

		[ConfigurationProperty("uploadStreamProvider")]
		public UploadStreamProviderElement UploadStreamProviderSettings
		{
			get { return (UploadStreamProviderElement)this["uploadStreamProvider"]; }
		}

		[ConfigurationProperty("uploadFilter")]
		public TypeElementBase UploadFilterSettings
		{
			get { return (TypeElementBase)this["uploadFilter"]; }
		}

		/// <summary>
		/// The profile's stream provider, created once from the type its element names.
		/// </summary>
		internal IUploadStreamProvider UploadStreamProvider
		{
			get
			{
				if (uploadStreamProvider == null)
					uploadStreamProvider = (IUploadStreamProvider)MemberInvoker.Invoke(UploadStreamProviderSettings.Type, new object[] { UploadStreamProviderSettings });

				return uploadStreamProvider;
			}
		}

		/// <summary>
		/// The profile's upload filter, or null when the profile names none.
		/// </summary>
		internal IUploadFilter UploadFilter
		{
			get
			{
				if (uploadFilter == null && !string.IsNullOrEmpty(UploadFilterSettings.Type))
					uploadFilter = (IUploadFilter)MemberInvoker.Invoke(UploadFilterSettings.Type, new object[] { UploadFilterSettings });

				return uploadFilter;
			}
		}

		internal static IEnumerator GetNodeEnumerator(XmlNodeList nodes, int key1, int key2)
		{
			return nodes.GetEnumerator();
		}
	}
}

/*
 * Keeps per-request script state in the current HTTP context's Items and per-page control state in
 * Page.Items, and gives controls helpers for rendering attributes and finding one another.
 * AddScriptEntry and AddScriptName append entries to a request-scoped list. AddScriptEntry also
 * records the latest calling control, and on pages with a form it may hook a pre-render-complete
 * handler. RenderWrapper renders scripts only for that recorded control, and only on pages without
 * a form. Script and include registration go through an object created by reflection from one of
 * two assemblies, and fall back to the page's ClientScript when that object is unavailable or not
 * flagged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;

using Calsabex.IxleVan.Web.Controls;

namespace App.Uploads
{
	internal static partial class ProgressScripts
	{
		/// <summary>
		/// Priority given to every entry added through AddScriptName.
		/// </summary>
		private const int ScriptPriority = 4;
		private const string LastRenderControlKey = "kw_LastRenderControl";

		private const string ScriptListKey = "kw_ScriptList";
		private const string ScriptRenderCountKey = "kw_ScriptRenderCount";

		/// <summary>
		/// Records the control and queues the script with its data and priority; the control's page
		/// and form decide whether rendering is hooked to pre-render-complete here or left to
		/// RenderWrapper.
		/// </summary>
		internal static void AddScriptEntry(Control control, string script, int priority, Dictionary<string, object> data) 
		{
			if (control != null)
			{
				// The handler is attached only when the page has a form and nothing is stored
				// under the checked request item, so pages without a form are rendered through
				// RenderWrapper instead.
				if (RenderHelper.GetOwnerPage(control, 739, 717) != null &&
					Calsabex.IxleVan.UploadSession.GetForm(RenderHelper.GetOwnerPage(control, 792, 822), 835, 799) != null &&
					LookupItem(Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString4(147534848)) == null)
				{
					Calsabex.IxleVan.Web.Controls.FileSelector.AddPreRenderCompleteHandler(RenderHelper.GetOwnerPage(control, 530, 572), new System.EventHandler(ProgressScripts.OnPreRenderComplete), 758, 724);
				}

				// Stored per request, so the most recent caller wins. RenderWrapper compares
				// against the control recorded here.
				SetItem(Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString5(1898479340), control);
			}

			// A null script still updates the recorded control above, so such a call only changes
			// which control RenderWrapper treats as the last one.
			if (script == null)
				return;

			// The entry is stored in a List<RenderHelper>, so StyleAttributeWriter must derive
			// from RenderHelper.
			GetScriptList().Add(new StyleAttributeWriter(script, data, priority));
		}

		internal static void AddScriptName(string script)
		{
			GetScriptList().Add(new RenderHelper(script, ScriptPriority));
		}

		/// <summary>
		/// Creates the request's script list on first use. Without a current HTTP context, SetItem
		/// stores nothing and LookupItem returns null, so every call returns a fresh list and
		/// additions are not kept.
		/// </summary>
		private static List<RenderHelper> GetScriptList()
		{
			List<RenderHelper> list = LookupItem(Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString4(147534849)) as List<RenderHelper>;

			if (list == null)
			{
				list = new List<RenderHelper>();
				SetItem(Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString4(147534849), list);
			}
			return list;
		}

		/// <summary>
		/// When the reflected object exists, calls a public static method on its type with all five
		/// arguments. The fallback uses a fixed key and type and always asks for script tags, so
		/// control, type, key and addScriptTags only matter on the reflection path.
		/// </summary>
		internal static void RenderTemplate(Page page, Control control, Type type, string key, string script, bool addScriptTags)
		{
			Type itemType;
			object instance = ProgressScripts.GetPageItemWithType(page, out itemType);

			if (instance != null)
			{
				Calsabex.IxleVan.Web.Mvc.Template.InvokeMember(itemType, Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString2(1093363818), BindingFlags.Static | BindingFlags.Public | BindingFlags.InvokeMethod, null, instance, new object[] { control, type, key, script, addScriptTags }, 515, 522);
				return;
			}

			JsonWriter.GetClientScript(page, 679, 652).RegisterStartupScript(ProgressBarRenderer3.GetTypeFromHandle(typeof(ProgressScripts).TypeHandle, 576, 555), Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString4(147534851), script, true);
		}

		/// <summary>
		/// Finds the nearest matching ancestor, reads an int property on it, and calls a
		/// parameterless public instance method only when that property equals 1; nothing happens
		/// when no ancestor matches.
		/// </summary>
		internal static void InvokeControlRender(Control control)
		{
			Control uploadControl = ProgressScripts.FindUploadControl(control);

			if (uploadControl == null)
				return;

			Type type = Calsabex.IxleVan.Storage.BuildWhereCriteriaAction.GetObjectType(uploadControl, 889, 854);

			if ((int)Calsabex.IxleVan.Web.Mvc.Template.InvokeMember(type, Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString2(1093363817), BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty, null, uploadControl, null, 670, 663) == 1)
			{
				Calsabex.IxleVan.Storage.BuildWhereCriteriaAction.GetObjectType(uploadControl, 933, 906).InvokeMember(Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeText(538865080), BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod, null, uploadControl, null);
			}
		}

		/// <summary>
		/// The search starts at the parent, so the control itself is never tested; it returns the
		/// first ancestor whose type full name matches, or null after passing the root.
		/// </summary>
		internal static Control FindUploadControl(Control control)
		{
			Control parent = Calsabex.IxleVan.Web.Controls.IxleVan.GetParent(control, 278, 263);

			while (parent != null && !Calsabex.IxleVan.Configuration.TypeElementBase.AreEqual(Calsabex.IxleVan.Web.Controls.UploadConnector.GetFullName(Calsabex.IxleVan.Storage.BuildWhereCriteriaAction.GetObjectType(parent, 1022, 977), 750, 708), Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString2(1093363816), 774, 781))
			{
				parent = Calsabex.IxleVan.Web.Controls.IxleVan.GetParent(parent, 60, 45);
			}

			return parent;
		}

		/// <summary>
		/// Does nothing for pages without a form. The include key is the type's name and the URL is
		/// the embedded resource URL for resourceName.
		/// </summary>
		internal static void RegisterPageScripts(Page page, Type type, string resourceName)
		{
			if (Calsabex.IxleVan.UploadSession.GetForm(page, 237, 177) == null)
			{
				return;
			}

			string scriptKey = ProductLicense.GetTypeName(type, 756, 657);
			string scriptUrl = PathHelper.GetResourceUrl(JsonWriter.GetClientScript(page, 243, 216), type, resourceName, 45, 13);

			// A plain include is used when no reflected object exists, its flag is false, or an
			// include with this key is already registered; only otherwise is the registration
			// routed through InvokeTemplateScript.
			if (GetPageItem(page) == null || !HasPageFlag(page) ||
				Calsabex.IxleVan.Web.Controls.CalsabexScriptRenderer.IsClientScriptIncludeRegistered(JsonWriter.GetClientScript(page, 490, 449), scriptKey, 1013, 908))
			{
				page.ClientScript.RegisterClientScriptInclude(scriptKey, scriptUrl);
			}
			else
			{
				ProgressScripts.InvokeTemplateScript(page, type, scriptKey, scriptUrl);
			}
		}

		/// <summary>
		/// Reads a public bool instance property from the reflected page object. Any exception,
		/// including a non-bool value, gives false, and so does a missing object.
		/// </summary>
		internal static bool HasPageFlag(Page page)
		{
			object item = null;

			try
			{
				item = GetPageItem(page);
				if (item == null)
				{
					return false;
				}
				return (bool)Calsabex.IxleVan.Web.Mvc.Template.InvokeMember(Calsabex.IxleVan.Storage.BuildWhereCriteriaAction.GetObjectType(item, 687, 640), Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString4(147534852), BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty, null, item, null, 1011, 1018);
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Calls a public static method on the reflected type with the page, type, key and URL;
		/// when neither assembly yields an object it silently does nothing.
		/// </summary>
		internal static void InvokeTemplateScript(Page page, Type type, string scriptKey, string scriptUrl)
		{
			Type itemType;
			object instance = ProgressScripts.GetPageItemWithType(page, out itemType);

			if (instance != null)
			{
				Calsabex.IxleVan.Web.Mvc.Template.InvokeMember(itemType, Calsabex.IxleVan.Web.Mvc.UploadProgressBar.LookupString(1604208010), BindingFlags.Static | BindingFlags.Public | BindingFlags.InvokeMethod, null, instance, new object[] { page, type, scriptKey, scriptUrl }, 746, 739);
			}
		}

		internal static object GetPageItem(Page page)
		{
			Type type;
			return GetPageItemWithType(page, out type);
		}

		/// <summary>
		/// Tries the first assembly and then the second; exceptions from either attempt are
		/// swallowed. The out type can be non-null while the result is null, so callers test only
		/// the returned object.
		/// </summary>
		internal static object GetPageItemWithType(Page page, out Type type)
		{
			object instance = null;
			try
			{
				instance = LoadPageItem(Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString5(1898479343), page, out type);
			}
			catch
			{
				type = null;
			}

			if (instance == null)
			{
				try
				{
					instance = LoadPageItem(Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString3(191758052), page, out type);
				}
				catch
				{
					type = null;
				}
			}

			return instance;
		}

		/// <summary>
		/// Loads the assembly by name, resolves a type in it, and returns the result of that type's
		/// public static method called with the page; a failed load gives null for both the result
		/// and the type.
		/// </summary>
		private static object LoadPageItem(string assemblyName, Page page, out Type type) 
		{
			Assembly assembly;
			if ((assembly = Calsabex.IxleVan.Web.Controls.UploadProgressDisplay.LoadAssembly(assemblyName, 934, 947)) != null) 
			{
				type = Calsabex.IxleVan.Web.Handlers.LicenseHandler.GetAssemblyType(assembly, Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString4(147534853), 401, 436);
				return Calsabex.IxleVan.Web.Mvc.Template.InvokeMember(type, Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString2(1093363735), BindingFlags.Static | BindingFlags.Public | BindingFlags.InvokeMethod, null, null, new object[] { page }, 877, 868);
			}

			type = null;
			return null;
		}

		/// <summary>
		/// Renders when no control is given, or when the control's page has no form and the control
		/// is the one last recorded by AddScriptEntry. Pages with a form are left to the
		/// pre-render-complete handler hooked in AddScriptEntry.
		/// </summary>
		internal static void RenderWrapper(Control control, HtmlTextWriter writer)
		{
			bool render = control == null ||
				(RenderHelper.GetOwnerPage(control, 336, 382) != null &&
				Calsabex.IxleVan.UploadSession.GetForm(RenderHelper.GetOwnerPage(control, 345, 375), 1012, 936) == null &&
				(object)control == LookupItem(Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString5(1898479340)));
			if (render)
			{
				RenderScripts(writer, true);
			}
		}

		#region Additional Properties

		/// <summary>
		/// Stored in request items, so it resets on each request; a missing or non-bool value reads
		/// as false.
		/// </summary>
		internal static bool ScriptsRegistered {
			get { return (LookupItem(Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString4(147534855)) as bool?) ?? false; }
			set { SetItem(Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString3(191757978), value); }
		}

		internal static bool ScriptsRendered {
			get { return (LookupItem(Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString(1633892475)) as bool?) ?? false; }
			set { SetItem(Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeText(538865077), value); }
		}

		/// <summary>
		/// A missing or non-int value reads as 0.
		/// </summary>
		internal static int ScriptRenderCount {
			get { return (LookupItem(Calsabex.IxleVan.Web.Mvc.UploadProgressBar.LookupString(1604208015)) as int?) ?? 0; }
			set { SetItem(Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString5(1898479248), value); }
		}

		#endregion

		/// <summary>
		/// Returns null when there is no current HTTP context, so callers treat "no request" the
		/// same as "not set".
		/// </summary>
		internal static object LookupItem(string key)
		{
			if (Calsabex.Blobify.Abstract.RestBlobPartInfo.GetCurrentHttpContext(912, 942) == null)
			{
				return null;
			}
			return Calsabex.IxleVan.Web.Mvc.UploadConnector.GetItems(Calsabex.Blobify.Abstract.RestBlobPartInfo.GetCurrentHttpContext(902, 952), 948, 902)[key];
		}

		/// <summary>
		/// Without a current HTTP context the write is silently dropped.
		/// </summary>
		internal static void SetItem(string key, object value)
		{
			if (Calsabex.Blobify.Abstract.RestBlobPartInfo.GetCurrentHttpContext(1022, 960) == null)
			{
				return;
			}
			Calsabex.Blobify.Abstract.RestBlobPartInfo.GetCurrentHttpContext(375, 329).Items[key] = value;
		}

		/// <summary>
		/// The id is written when the check on it fails. The method returns early when there are no
		/// htmlAttributes and the checks on cssClass and style pass.
		/// </summary>
		internal static void WriteControlAttributes(HtmlTextWriter writer, string id, string cssClass, string style, object htmlAttributes)
		{
			if (!Calsabex.IxleVan.Web.Handlers.LicenseHandler.IsNullOrEmpty(id, 550, 560))
				Calsabex.IxleVan.UploadRequest.AddAttribute(writer, HtmlTextWriterAttribute.Id, id, 325, 310);

			if (htmlAttributes == null && Calsabex.IxleVan.Web.Handlers.LicenseHandler.IsNullOrEmpty(cssClass, 483, 501) && Calsabex.IxleVan.Web.Handlers.LicenseHandler.IsNullOrEmpty(style, 483, 501))
				return;

			string extraClass = null;
			string extraStyle = null;

			if (htmlAttributes != null)
			{
				// Properties matching the two special names, compared case-insensitively, are held
				// back to merge with cssClass and style; every other property is written as an
				// attribute as is. If a name repeats, the later value wins.
				foreach (PropertyDescriptor property in Calsabex.IxleVan.Web.Controls.Design.StringToDictionaryConverter.SelfDictionary.GetProperties(htmlAttributes, 539, 578))
				{
					if (Calsabex.IxleVan.Web.Handlers.CancelHandler.StringsEqual(Calsabex.Blobify.Abstract.BlobInfo.GetPropertyName(property, 718, 640), Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString4(147534968), StringComparison.InvariantCultureIgnoreCase, 912, 918))
						extraClass = Calsabex.IxleVan.Storage.BuildWhereCriteriaAction.FormatValue(Calsabex.IxleVan.Storage.UploadStreamProviderBase.GetPropertyValue(property, htmlAttributes, 627, 586), 951, 902);
					else if (Calsabex.IxleVan.Web.Handlers.CancelHandler.StringsEqual(Calsabex.Blobify.Abstract.BlobInfo.GetPropertyName(property, 852, 794), Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString4(147534969), StringComparison.InvariantCultureIgnoreCase, 760, 766))
						extraStyle = Calsabex.IxleVan.Storage.BuildWhereCriteriaAction.FormatValue(Calsabex.IxleVan.Storage.UploadStreamProviderBase.GetPropertyValue(property, htmlAttributes, 153, 160), 638, 591);
					else
						CspConfigurator.AddAttribute(writer, Calsabex.Blobify.Abstract.BlobInfo.GetPropertyName(property, 506, 436), Calsabex.IxleVan.Storage.BuildWhereCriteriaAction.FormatValue(Calsabex.IxleVan.Storage.UploadStreamProviderBase.GetPropertyValue(property, htmlAttributes, 83, 106), 867, 850), 797, 818);
				}
			}

			if (!string.IsNullOrEmpty(extraClass))
			{
				// A class taken from htmlAttributes is appended after cssClass with a separator,
				// for example cssClass "a" and extra "b" give "a", separator, "b"; a null cssClass
				// is replaced outright.
				cssClass = cssClass != null ? string.Concat(cssClass, Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString5(1898479250), extraClass) : extraClass;
			}

			if (!string.IsNullOrEmpty(cssClass))
				writer.AddAttribute(Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeText(538865074), cssClass);

			// A style from htmlAttributes replaces the style argument instead of merging with it;
			// the argument is used only when the extra style is empty.
			if (string.IsNullOrEmpty(extraStyle))
			{
				extraStyle = style;
			}

			if (!string.IsNullOrEmpty(extraStyle))
				writer.AddAttribute(Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeText(538865075), extraStyle);
		}

		/// <summary>
		/// Sets the class when the control has none. Otherwise it splits the current class on
		/// spaces and appends cssClass only if no part equals it, for example "btn big" plus "big"
		/// stays unchanged while "btn big" plus "wide" gets "wide" appended.
		/// </summary>
		internal static void AddCssClass(WebControl control, string cssClass)
		{
			if (Calsabex.IxleVan.Web.Handlers.LicenseHandler.IsNullOrEmpty(Calsabex.IxleVan.Configuration.IxleVanSection.GetCssClass(control, 643, 742), 663, 641))
			{
				Calsabex.IxleVan.Web.Handlers.UploadHandler.SetCssClass(control, cssClass, 532, 570);
				return;
			}

			char[] separators = new char[] { ' ' };

			if (Array.IndexOf(Calsabex.IxleVan.UploadedFile.Split(Calsabex.IxleVan.Configuration.IxleVanSection.GetCssClass(control, 340, 305), separators, 382, 342), cssClass) == -1)
			{
				control.CssClass = control.CssClass + Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString3(191757977) + cssClass;
			}
		}

		/// <summary>
		/// Depth-first, parent before children, and the first match wins. A control matches when
		/// its ID is non-empty and equals id, or when id contains its ID and its unique ID equals
		/// id, for example ID "bar" with unique ID "outer$bar" matches "outer$bar". Controls with
		/// an empty ID are skipped, but their children are still searched.
		/// </summary>
		internal static Control FindChildControl(Control control, string id)
		{
			if (!Calsabex.IxleVan.Web.Handlers.LicenseHandler.IsNullOrEmpty(Calsabex.IxleVan.Configuration.SessionStorageProviderElement.GetControlId(control, 450, 495), 28, 10) &&
				(Calsabex.IxleVan.Configuration.TypeElementBase.AreEqual(Calsabex.IxleVan.Configuration.SessionStorageProviderElement.GetControlId(control, 796, 817), id, 689, 698) ||
				(Calsabex.IxleVan.Web.Handlers.CancelHandler.IndexOfText(id, Calsabex.IxleVan.Configuration.SessionStorageProviderElement.GetControlId(control, 285, 304), 184, 183) != -1 &&
				Calsabex.IxleVan.Configuration.TypeElementBase.AreEqual(Calsabex.IxleVan.Web.Handlers.LicenseHandler.GetUniqueId(control, 36, 6), id, 849, 858))))
			{
				return control;
			}

			foreach (Control child in Calsabex.IxleVan.Web.UploadCancelledException.GetChildControls(control, 181, 227))
			{
				Control found = ProgressScripts.FindChildControl(child, id);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		internal static List<Control> FindChildControls(Control control, Type type)
		{
			List<Control> controls = new List<Control>();
			ProgressScripts.CollectChildControls(controls, control, type);
			return controls;
		}

		/// <summary>
		/// Includes the starting control itself and uses exact type equality, so instances of
		/// subclasses are not collected.
		/// </summary>
		internal static void CollectChildControls(List<Control> controls, Control control, Type type)
		{
			if (Calsabex.IxleVan.Storage.BuildWhereCriteriaAction.GetObjectType(control, 589, 610) == type)
			{
				controls.Add(control);
			}

			foreach (Control child in Calsabex.IxleVan.Web.UploadCancelledException.GetChildControls(control, 329, 287))
			{
				ProgressScripts.CollectChildControls(controls, child, type);
			}
		}

		/// <summary>
		/// One dictionary per page, keyed by control unique ID and stored in Page.Items under this
		/// class's Type object.
		/// </summary>
		private static Dictionary<string, WebControlBase> GetControlRegistry(Page page)
		{
			Dictionary<string, WebControlBase> registry = GetPageItems(page, 573, 618)[ProgressBarRenderer3.GetTypeFromHandle(typeof(ProgressScripts).TypeHandle, 876, 775)] as Dictionary<string, WebControlBase>;

			if (registry == null)
			{
				GetPageItems(page, 609, 566)[ProgressBarRenderer3.GetTypeFromHandle(typeof(ProgressScripts).TypeHandle, 304, 347)] = registry = new Dictionary<string, WebControlBase>();
			}

			return registry;
		}

		internal static void RegisterControl(WebControlBase control)
		{
			Dictionary<string, WebControlBase> registry = GetControlRegistry(RenderHelper.GetOwnerPage(control, 1007, 961));
			// Registering a second control with the same unique ID replaces the first.
			registry[Calsabex.IxleVan.Web.Handlers.LicenseHandler.GetUniqueId(control, 361, 331)] = control;
		}

		/// <summary>
		/// Walks up from the parent and returns true at the first ancestor that is a Page or a Page
		/// subclass; controls detached from a page tree give false.
		/// </summary>
		internal static bool IsWithinPage(Control control)
		{
			Control parent = Calsabex.IxleVan.Web.Controls.IxleVan.GetParent(control, 462, 479);
			Type pageType = ProgressBarRenderer3.GetTypeFromHandle(typeof(Page).TypeHandle, 751, 644);
			while (parent != null)
			{
				if (StyleAttributeWriter.IsAssignable(pageType, Calsabex.IxleVan.Storage.BuildWhereCriteriaAction.GetObjectType(parent, 537, 566), 664, 641))
				{
					return true;
				}
				else
				{
					parent = parent.Parent;
				}
			}
			return false;
		}

		/// <summary>
		/// Only controls registered through RegisterControl are seen. The is-test also accepts
		/// subclasses of T, and registered controls no longer under a page are skipped.
		/// </summary>
		internal static IList<WebControlBase> FindControlsOfType<T>(Page page) where T : WebControlBase
		{
			List<WebControlBase> controls = new List<WebControlBase>();
			foreach (WebControlBase control in GetControlRegistry(page).Values)
			{
				if (control is T && IsWithinPage(control))
				{
					controls.Add(control);
				}
			}
			return controls;
		}

		/// <summary>
		/// An explicit id must resolve under the page to a T, or this throws. Without an id, the
		/// single registered T on the page is used; when there are none or more than one, it
		/// throws.
		/// </summary>
		internal static string GetControlClientId<T>(Control control, string id) where T : WebControlBase
		{
			T found = null;

			if (!Calsabex.IxleVan.Web.Handlers.LicenseHandler.IsNullOrEmpty(id, 877, 891))
			{
				found = ProgressScripts.FindChildControl(RenderHelper.GetOwnerPage(control, 78, 96), id) as T;

				if (found == null)
				{
					throw new InvalidOperationException(Calsabex.IxleVan.Storage.MemoryUploadStreamProvider.Concat(new string[] { Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString4(147534970), Calsabex.IxleVan.Web.Controls.UploadConnector.GetFullName(ProgressBarRenderer3.GetTypeFromHandle(typeof(T).TypeHandle, 473, 434), 824, 786), Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString4(147534971), id, Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString4(147534972), Calsabex.IxleVan.Web.Controls.UploadConnector.GetFullName(Calsabex.IxleVan.Storage.BuildWhereCriteriaAction.GetObjectType(control, 488, 455), 310, 284), Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeText(538865072), Calsabex.IxleVan.Web.Handlers.LicenseHandler.GetUniqueId(control, 124, 94), Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString3(191758017) }, 866, 785));
				}
			}

			if (found == null)
			{
				IList<WebControlBase> candidates = FindControlsOfType<T>(RenderHelper.GetOwnerPage(control, 840, 870));

				if (candidates.Count == 1)
				{
					found = candidates[0] as T;
				}
				else if (candidates.Count > 1)
				{
					throw new InvalidOperationException(Calsabex.IxleVan.Storage.MemoryUploadStreamProvider.Concat(new string[] { Calsabex.IxleVan.Web.Mvc.UploadProgressBar.LookupString(1604208014), Calsabex.IxleVan.Web.Controls.UploadConnector.GetFullName(ProgressBarRenderer3.GetTypeFromHandle(typeof(T).TypeHandle, 821, 862), 683, 641), Calsabex.IxleVan.Web.Mvc.UploadProgressBar.LookupString(1604208013), Calsabex.IxleVan.Web.Controls.UploadConnector.GetFullName(Calsabex.IxleVan.Storage.BuildWhereCriteriaAction.GetObjectType(control, 761, 726), 1006, 964), Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString4(147534973), Calsabex.IxleVan.Web.Controls.UploadConnector.GetFullName(ProgressBarRenderer3.GetTypeFromHandle(typeof(T).TypeHandle, 981, 958), 720, 762), Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString4(147534974) }, 544, 595));
				}
			}

			if (found != null)
			{
				return found.ClientID;
			}
			else
			{
				// Reached when no id was given and no registered T exists on the page.
				string[] parts = new string[] { null, typeof(T).Name, null, control.GetType().Name, null, control.ClientID, null };
				parts[0] = Calsabex.IxleVan.Web.Mvc.UploadProgressBar.LookupString(1604208012);
				parts[2] = Calsabex.IxleVan.Web.Mvc.UploadProgressBar.LookupString(1604208003);
				parts[4] = Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString4(147534975);
				parts[6] = Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString5(1898479253);
				throw new InvalidOperationException(string.Concat(parts));
			}
		}

		/// <summary>
		/// The two keys are XORed to select the check, for example 3 and 17 give 18, which tests
		/// whether the path is rooted; every other result tests whether the directory exists.
		/// </summary>
		internal static bool IsExistingPath(string path, int key1, int key2)
		{
			switch (key2 ^ key1)
			{
				case 18:
					return Path.IsPathRooted(path);
				default:
					return Directory.Exists(path);
			}
		}

		/// <summary>
		/// key1 and key2 do not affect the result.
		/// </summary>
		internal static int IndexOfChar(string text, char value, int key1, int key2)
		{
			return text.IndexOf(value);
		}

		internal static void SetParameterValue(System.Data.Common.DbParameter parameter, object value, int key1, int key2)
		{
			parameter.Value = value;
		}

		/// <summary>
		/// Returns the page's own Items dictionary; both keys are ignored.
		/// </summary>
		internal static IDictionary GetPageItems(Page page, int key1, int key2)
		{
			return page.Items;
		}
    }
}

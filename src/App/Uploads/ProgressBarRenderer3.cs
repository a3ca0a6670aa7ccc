/*
 * Renders an upload progress widget as HTML and builds the dictionary of settings that describes
 * it. The writer overload emits one wrapper element for each part that is present: host control,
 * parent, key control, placeholder, progress template and loading template. Several of these get
 * attribute values made from the widget's string key plus a fixed suffix. The single-argument
 * Render may register a script and then hands off to the base renderer. GetProgressValues
 * validates the options and collects settings, and a group of static helpers wraps framework calls
 * that take two extra integer arguments.
 */
namespace App.Uploads
{
    using System;
    using System.Net;
    using System.Xml;
    using System.Text;
    using System.Reflection;
    using System.Data.Common;
    using System.Web.UI;
    using System.Collections.Generic;
    using Calsabex.IxleVan.Storage;
    using Calsabex.IxleVan.Web.Handlers;
    using Calsabex.IxleVan.Web.Mvc;

    /// <summary>
    /// The class has no fields, and every method reads only the options passed in, so one instance
    /// can serve any number of widgets.
    /// </summary>
    internal sealed class ProgressBarRenderer3 : ProgressControlRenderer<ITemplateOptions>
    {
        /// <summary>
        /// Sections are written in a fixed order, and each is skipped when its member is null, so
        /// any combination can render. The string Key reached through IRenderableControl is a
        /// different member from options.Key, which is a renderable control.
        /// </summary>
        public override void Render(ITemplateOptions options, HtmlTextWriter writer)
        {
            if (options.HostControl != null)
            {
                // An inline style is added only when ReadBoolProperty returns false.
                if (!this.ReadBoolProperty(options))
                {
                    RenderHelper.AddStyle(writer, UploadProgressBar.DecodeText(538865064), UploadProgressBar.DecodeString3(191757981), 915, 957);
                }

                // The options supply the wrapper's attributes. The second value is passed only
                // when the parent reached through IRenderableControl is a ContainerControl;
                // otherwise it is null.
                options.AddAttributesToRender(writer, UploadProgressBar.DecodeString4(147534957), ((IRenderableControl)options).Parent is ContainerControl ? UploadProgressBar.DecodeString4(147534958) : null);
                // IconUrl is used as the tag name when it is set. When it is null or empty, a
                // fixed looked-up name is used instead.
                RenderHelper.BeginTag(writer, LicenseHandler.IsNullOrEmpty(options.IconUrl, 298, 316) ? UploadProgressBar.DecodeString5(1898479356) : options.IconUrl, 556, 514);
                options.HostControl.Render(writer);
                CspConfigurator.RenderEndTag(writer, 516, 555);
            }

            if (options.Parent != null)
            {
                // The first attribute value is the string Key plus a suffix, so widgets with
                // different keys get different values.
                CspConfigurator.AddAttribute(writer, UploadProgressBar.DecodeString2(1093363739), BuildWhereCriteriaAction.Concat(((IRenderableControl)options).Key, UploadProgressBar.DecodeText(538865094), 767, 750), 814, 769);
                CspConfigurator.AddAttribute(writer, UploadProgressBar.DecodeString2(1093363738), UploadProgressBar.LookupString(1604208027), 427, 388);

                if (!this.ReadBoolProperty(options))
                {
                    RenderHelper.AddStyle(writer, UploadProgressBar.DecodeString2(1093363833), UploadProgressBar.LookupString(1604208100), 373, 347);
                }

                // This style depends only on the parent's type and ignores ReadBoolProperty.
                if (((IRenderableControl)options).Parent is ContainerControl)
                {
                    RenderHelper.AddStyle(writer, UploadProgressBar.DecodeString(1633892469), UploadProgressBar.DecodeString4(147534959), 485, 459);
                }

                RenderHelper.BeginTag(writer, LicenseHandler.IsNullOrEmpty(options.IconUrl, 271, 281) ? UploadProgressBar.DecodeString5(1898479356) : options.IconUrl, 66, 108);
                options.Parent.Render(writer);
                CspConfigurator.RenderEndTag(writer, 135, 168);
            }

            if (options.Key != null)
            {
                if (!this.ReadBoolProperty(options))
                {
                    RenderHelper.AddStyle(writer, UploadProgressBar.DecodeText(538865064), UploadProgressBar.DecodeString3(191757981), 511, 465);
                }

                // With a host control present, the key control gets its own suffixed attribute
                // pair. Without one, it takes attributes from the options, as the host wrapper
                // does.
                if (options.HostControl != null)
                {
                    CspConfigurator.AddAttribute(writer, UploadProgressBar.DecodeString2(1093363739), BuildWhereCriteriaAction.Concat(((IRenderableControl)options).Key, UploadProgressBar.DecodeText(538865095), 234, 251), 331, 356);
                    CspConfigurator.AddAttribute(writer, UploadProgressBar.DecodeString2(1093363738), UploadProgressBar.LookupString(1604208026), 990, 1009);
                }
                else
                {
                    options.AddAttributesToRender(writer, UploadProgressBar.DecodeString2(1093363737), null);
                }

                // Unlike the host and parent wrappers, this tag name is always the fixed fallback
                // and never IconUrl.
                RenderHelper.BeginTag(writer, UploadProgressBar.DecodeString5(1898479356), 547, 525);
                options.Key.Render(writer);
                CspConfigurator.RenderEndTag(writer, 808, 775);
            }

            // This is the fallback when both the host control and the key control are null. It
            // writes an outer element holding one empty inner element with a single attribute, and
            // the end tags close the inner element first.
            if (options.HostControl == null && options.Key == null)
            {
                if (!this.ReadBoolProperty(options))
                {
                    RenderHelper.AddStyle(writer, UploadProgressBar.DecodeString4(147534952), UploadProgressBar.DecodeString5(1898479254), 500, 474);
                }

                options.AddAttributesToRender(writer, UploadProgressBar.LookupString(1604208026), null);
                RenderHelper.BeginTag(writer, UploadProgressBar.DecodeText(538865073), 586, 612);
                CspConfigurator.AddAttribute(writer, UploadProgressBar.DecodeString3(191758032), UploadProgressBar.DecodeString2(1093363719), 249, 214);
                RenderHelper.BeginTag(writer, UploadProgressBar.LookupString(1604208024), 490, 452);
                CspConfigurator.RenderEndTag(writer, 576, 623);
                CspConfigurator.RenderEndTag(writer, 834, 877);
            }

            if (options.ProgressTemplate != null)
            {
                // These calls and the RenderBeginTag below go to the writer. HtmlTextWriter
                // attaches pending attributes and styles to the next begin tag, so they must come
                // before it.
                CspConfigurator.AddAttribute(writer, UploadProgressBar.DecodeText(538865103), BuildWhereCriteriaAction.Concat(((IRenderableControl)options).Key, UploadProgressBar.DecodeString4(147534946), 934, 951), 156, 179);
                CspConfigurator.AddAttribute(writer, UploadProgressBar.DecodeText(538865074), UploadProgressBar.DecodeString3(191757970), 657, 702);

                if (!this.ReadBoolProperty(options))
                {
                    writer.AddStyleAttribute(UploadProgressBar.DecodeText(538865064), UploadProgressBar.DecodeString3(191757981));
                }

                writer.RenderBeginTag(UploadProgressBar.DecodeString2(1093363715));
                options.ProgressTemplate.Render(writer);
                writer.RenderEndTag();
            }

            if (options.LoadingTemplate != null)
            {
                if (!this.ReadBoolProperty(options))
                {
                    writer.AddStyleAttribute(UploadProgressBar.DecodeString3(191757975), UploadProgressBar.DecodeString2(1093363714));
                }

                // Plain concatenation is used here, so a null string Key yields only the suffix.
                writer.AddAttribute(UploadProgressBar.LookupString(1604208019), ((IRenderableControl)options).Key + UploadProgressBar.DecodeString3(191757973));
                writer.AddAttribute(UploadProgressBar.LookupString(1604208017), UploadProgressBar.DecodeString(1633892462));
                writer.RenderBeginTag(UploadProgressBar.DecodeString4(147534950));
                options.LoadingTemplate.Render(writer);
                writer.RenderEndTag();
            }
        }

        /// <summary>
        /// GetValueOrDefault treats a null ShowLabel as false. The script name is therefore
        /// registered unless ShowLabel is explicitly true, and registration happens before
        /// base.Render runs.
        /// </summary>
        public override void Render(ITemplateOptions options)
        {
            if (options.ProgressTemplate != null && !options.ShowLabel.GetValueOrDefault())
            {
                ProgressScripts.AddScriptName(Template.Concat(UploadProgressBar.DecodeString5(1898479237), ((IRenderableControl)options).Key, UploadProgressBar.DecodeString(1633892461), 141, 132));
            }

            base.Render(options);
        }

        /// <summary>
        /// Before adding anything, this throws a plain Exception if the string Key or the Watermark
        /// is null or empty. After that it adds entries only for options that are set, so an unset
        /// option leaves its key absent rather than storing null.
        /// </summary>
        protected override Dictionary<string, object> GetProgressValues(ITemplateOptions options)
        {
            Dictionary<string, object> settingsAttributes = new Dictionary<string, object>();

            if (LicenseHandler.IsNullOrEmpty(((IRenderableControl)options).Key, 976, 966))
            {
                throw new Exception(UploadProgressBar.DecodeText(538865118));
            }

            if (LicenseHandler.IsNullOrEmpty(options.Watermark, 688, 678))
            {
                throw new Exception(UploadProgressBar.LookupString(1604208016));
            }

            settingsAttributes[UploadProgressBar.DecodeString(1633892460)] = ((IRenderableControl)options).Key;

            if (!LicenseHandler.IsNullOrEmpty(options.Watermark, 974, 984))
            {
                settingsAttributes[UploadProgressBar.DecodeString3(191757976)] = options.Watermark;
            }

            // The entry is skipped only when a host control exists and there is no key control.
            // With no host control, the value is the bare Key; for example, Key "a" stays "a".
            // With both a host control and a key control, the value is Key plus a suffix.
            if (options.Key != null || options.HostControl == null)
            {
                settingsAttributes[UploadProgressBar.DecodeString(1633892451)] = options.HostControl == null ? ((IRenderableControl)options).Key : BuildWhereCriteriaAction.Concat(((IRenderableControl)options).Key, UploadProgressBar.DecodeString4(147534951), 262, 279);
            }

            if (options.Parent != null)
            {
                settingsAttributes[UploadProgressBar.DecodeText(538865119)] = BuildWhereCriteriaAction.Concat(((IRenderableControl)options).Key, UploadProgressBar.DecodeString4(147534936), 972, 989);
            }

            // A non-empty Separator takes precedence. Only when it is empty and a progress
            // template exists is the suffixed template entry written instead, under a different
            // key.
            if (!LicenseHandler.IsNullOrEmpty(options.Separator, 305, 295))
            {
                settingsAttributes[UploadProgressBar.LookupString(1604208023)] = options.Separator;
            }
            else if (options.ProgressTemplate != null)
            {
                settingsAttributes[UploadProgressBar.DecodeString(1633892450)] = BuildWhereCriteriaAction.Concat(((IRenderableControl)options).Key, UploadProgressBar.DecodeString2(1093363726), 392, 409);
            }

            if (options.LoadingTemplate != null)
            {
                settingsAttributes[UploadProgressBar.DecodeString3(191757962)] = BuildWhereCriteriaAction.Concat(((IRenderableControl)options).Key, UploadProgressBar.DecodeString5(1898479236), 996, 1013);
            }

            // The nullable value is unwrapped before storing, so the dictionary holds the number
            // itself.
            if (options.MaxWidth != null)
            {
                settingsAttributes[UploadProgressBar.DecodeString3(191757961)] = options.MaxWidth.Value;
            }

            if (options.MaxHeight != null)
            {
                settingsAttributes[UploadProgressBar.LookupString(1604208022)] = options.MaxHeight.Value;
            }

            if (!LicenseHandler.IsNullOrEmpty(options.Title, 514, 532))
            {
                settingsAttributes[UploadProgressBar.DecodeString3(191757960)] = options.Title;
            }

            // There are three cases. With no host control, the value is forced to false whatever
            // ShowIcon says. With a host control and ShowIcon set, its value is stored. With a
            // host control and ShowIcon unset, no entry is written.
            if (options.HostControl == null)
            {
                settingsAttributes[UploadProgressBar.DecodeString4(147534937)] = false;
            }
            else if (options.ShowIcon != null)
            {
                settingsAttributes[UploadProgressBar.DecodeString4(147534937)] = options.ShowIcon.Value;
            }

            // Unlike ShowIcon, this is stored whenever it has a value and does not depend on the
            // host control.
            if (options.ShowLabel != null)
            {
                settingsAttributes[UploadProgressBar.DecodeString5(1898479239)] = options.ShowLabel.Value;
            }

            if (!LicenseHandler.IsNullOrEmpty(options.Caption, 237, 251))
            {
                settingsAttributes[UploadProgressBar.DecodeText(538865116)] = options.Caption;
            }

            if (!LicenseHandler.IsNullOrEmpty(options.Footer, 445, 427))
            {
                settingsAttributes[UploadProgressBar.DecodeString3(191757967)] = options.Footer;
            }

            // Label and Hint are tested with string.IsNullOrEmpty directly rather than the helper
            // with the extra integers.
            if (!string.IsNullOrEmpty(options.Label))
            {
                settingsAttributes[UploadProgressBar.DecodeString2(1093363725)] = options.Label;
            }

            if (!string.IsNullOrEmpty(options.Hint))
            {
                settingsAttributes[UploadProgressBar.LookupString(1604208021)] = options.Hint;
            }

            return settingsAttributes;
        }

        #region Internal
        /// <summary>
        /// This is the only helper that reads key and check. It returns the node's name when their
        /// XOR is 108, and the full outer XML otherwise. For example, key 100 and check 8 give 100
        /// ^ 8 = 108, so the result is node.Name.
        /// </summary>
        internal static string GetNodeText(XmlNode node, int key, int check)
        {
            return (check ^ key) == 108 ? node.Name : node.OuterXml;
        }

        /// <summary>
        /// This and each helper below ignore key and check and simply forward to the named
        /// framework member, passing the other arguments through unchanged.
        /// </summary>
        internal static Assembly GetAssembly(Type type, int key, int check)
        {
            return type.Assembly;
        }

        /// <summary>
        /// Sets the request's buffering flag directly; nothing is returned.
        /// </summary>
        internal static void SetAllowWriteStreamBuffering(HttpWebRequest request, bool value, int key, int check)
        {
            request.AllowWriteStreamBuffering = value;
        }

        internal static string GetAttributeValue(XmlElement element, string name, int key, int check)
        {
            return element.GetAttribute(name);
        }

        internal static XmlNodeList GetElementsByTag(XmlDocument document, string name, int key, int check)
        {
            return document.GetElementsByTagName(name);
        }

        internal static Encoding GetUtf8Encoding(int key, int check)
        {
            return Encoding.UTF8;
        }

        internal static Type GetTypeFromHandle(RuntimeTypeHandle handle, int key, int check)
        {
            return Type.GetTypeFromHandle(handle);
        }

        /// <summary>
        /// GetString reads from the reader's current row, so the caller must have positioned the
        /// reader on a row first.
        /// </summary>
        internal static string GetStringValue(DbDataReader reader, int ordinal, int key, int check)
        {
            return reader.GetString(ordinal);
        }
        #endregion
    }
}

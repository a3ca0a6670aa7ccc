using System;
using System.Web;
using System.Web.Security;
using System.Web.Mvc;
using System.Web.Mvc.Async;
using System.Diagnostics.CodeAnalysis;
using System.Web.Caching;
using System.Web.SessionState;
using System.Web.Profile;
using System.Web.UI;
using System.Data.Common;
using System.Collections.Generic;
using System.Web.Compilation;

namespace App.Uploads
{
    internal sealed class ProgressStatusRenderer : global::App.Uploads.ProgressControlRenderer<ITemplateBinding>
    {
        public override void Render(global::App.Uploads.ITemplateBinding control, global::System.Web.UI.HtmlTextWriter writer)
        {
            global::Calsabex.IxleVan.Web.Mvc.Template template;
            control.AddAttributesToRender(writer, control.MarkerClassName, null);
            global::App.Uploads.RenderHelper.BeginTag(writer, control.TagName, 547, 525);
            template = control.Template;
            if (this.ReadBoolProperty(control) && (!global::Calsabex.IxleVan.Web.Handlers.LicenseHandler.IsNullOrEmpty(control.DesignContent, 611, 629)))
            {
                writer.Write(global::Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString(1633892472) + control.DesignContent + global::Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString2(1093363730));
            }
            else if (template != null)
            {
                template.Render(writer);
            }
            writer.RenderEndTag();
        }
        protected override global::System.Collections.Generic.Dictionary<global::System.String, global::System.Object> GetProgressValues(global::App.Uploads.ITemplateBinding control)
        {
            return null;
        }
        internal static void SetNamespaces(global::System.Xml.XmlTextReader reader, bool namespaces, int check1, int check2)
        {
            reader.Namespaces = namespaces;
        }
        internal static global::System.String GetRequestType(global::System.Web.HttpRequest request, int check1, int check2)
        {
            return request.RequestType;
        }
    }
   
    internal sealed class SettingsRenderer : global::App.Uploads.ProgressControlRenderer<ITemplateRenderable>
    {
        public override void Render(global::App.Uploads.ITemplateRenderable control, global::System.Web.UI.HtmlTextWriter writer)
        {
            control.AddAttributesToRender(writer, global::Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString4(147534966), (((global::App.Uploads.IRenderableControl)control).Parent is global::ContainerControl) ? global::Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString4(147534963) : null);
            global::App.Uploads.RenderHelper.BeginTag(writer, global::Calsabex.IxleVan.Web.Handlers.LicenseHandler.IsNullOrEmpty(control.ScriptText, 915, 901) ? global::Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString5(1898479356) : control.ScriptText, 298, 260);
            if (control.HostControl == null)
            {
                throw new global::System.Exception(global::Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeText(538865100));
            }
            global::CspConfigurator.AddAttribute(writer, global::Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeText(538865103), global::Calsabex.IxleVan.Storage.BuildWhereCriteriaAction.Concat(((global::App.Uploads.IRenderableControl)control).Key, global::Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString4(147534967), 556, 573), 516, 555);
            if (!this.ReadBoolProperty(control))
            {
                global::App.Uploads.RenderHelper.AddStyle(writer, global::Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString4(147534952), global::Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString5(1898479254), 767, 721);
            }
            global::App.Uploads.RenderHelper.BeginTag(writer, global::Calsabex.IxleVan.Web.Handlers.LicenseHandler.IsNullOrEmpty(control.ToolTip, 814, 824) ? global::Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeText(538865073) : control.ToolTip, 427, 389);
            control.HostControl.Render(writer);
            writer.RenderEndTag();
            writer.RenderEndTag();
        }
        protected override global::System.Collections.Generic.Dictionary<global::System.String, global::System.Object> GetProgressValues(global::App.Uploads.ITemplateRenderable control)
        {
            global::System.Collections.Generic.Dictionary<global::System.String, global::System.Object> values;
            values = null;
            if (control.HostControl != null)
            {
                values = new global::System.Collections.Generic.Dictionary<global::System.String, global::System.Object>();
                if (global::Calsabex.IxleVan.Web.Handlers.LicenseHandler.IsNullOrEmpty(((global::App.Uploads.IRenderableControl)control).Key, 373, 355))
                {
                    throw new global::System.Exception(global::Calsabex.IxleVan.Web.Mvc.UploadProgressBar.LookupString(1604208000));
                }
                values[global::Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeText(538865103)] = ((global::App.Uploads.IRenderableControl)control).Key;
                values[global::Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString4(147534953)] = global::Calsabex.IxleVan.Storage.BuildWhereCriteriaAction.Concat(((global::App.Uploads.IRenderableControl)control).Key, global::Calsabex.IxleVan.Web.Mvc.UploadProgressBar.LookupString(1604208007), 271, 286);
                if (global::Calsabex.IxleVan.Web.Handlers.LicenseHandler.IsNullOrEmpty(control.Key, 485, 499))
                {
                    throw new global::System.Exception(global::Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString5(1898479257));
                }
                values[global::Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString(1633892479)] = control.Key;
                if (!global::Calsabex.IxleVan.Web.Handlers.LicenseHandler.IsNullOrEmpty(control.Parent, 135, 145))
                {
                    values[global::Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString5(1898479256)] = control.Parent;
                }
                if (!global::Calsabex.IxleVan.Web.Handlers.LicenseHandler.IsNullOrEmpty(control.SelectedCssClass, 511, 489))
                {
                    values[global::Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeText(538865101)] = control.SelectedCssClass;
                }
                if (!global::Calsabex.IxleVan.Web.Handlers.LicenseHandler.IsNullOrEmpty(control.DisabledCssClass, 234, 252))
                {
                    values[global::Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString3(191757982)] = new PathHelper(control.DisabledCssClass);
                }
                if (!string.IsNullOrEmpty(control.HoverCssClass))
                {
                    values[global::Calsabex.IxleVan.Web.Mvc.UploadProgressBar.LookupString(1604208006)] = new PathHelper(control.HoverCssClass);
                }
            }
            return values;
        }
        internal static double GetTotalSeconds(ref global::System.TimeSpan span, int check1, int check2)
        {
            return span.TotalSeconds;
        }
        internal static global::System.Object Deserialize(global::System.Xml.Serialization.XmlSerializer serializer, global::System.Xml.XmlReader reader, int check1, int check2)
        {
            return serializer.Deserialize(reader);
        }
        internal static global::System.Type GetBaseType(global::System.Type type, int check1, int check2)
        {
            return type.BaseType;
        }
    }
   
}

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
using System.Xml;
using System.Xml.Serialization;
using Calsabex.IxleVan.Storage;
using Calsabex.IxleVan.Web.Handlers;
using Calsabex.IxleVan.Web.Mvc;

namespace App.Uploads
{
    internal sealed class ProgressStatusRenderer : ProgressControlRenderer<ITemplateBinding>
    {
        public override void Render(ITemplateBinding control, HtmlTextWriter writer)
        {
            control.AddAttributesToRender(writer, control.MarkerClassName, null);
            RenderHelper.BeginTag(writer, control.TagName, 547, 525);
            Template template = control.Template;
            if (this.ReadBoolProperty(control) && (!LicenseHandler.IsNullOrEmpty(control.DesignContent, 611, 629)))
            {
                writer.Write(UploadProgressBar.DecodeString(1633892472) + control.DesignContent + UploadProgressBar.DecodeString2(1093363730));
            }
            else if (template != null)
            {
                template.Render(writer);
            }
            writer.RenderEndTag();
        }
        protected override Dictionary<string, object> GetProgressValues(ITemplateBinding control)
        {
            return null;
        }
        internal static void SetNamespaces(XmlTextReader reader, bool namespaces, int check1, int check2)
        {
            reader.Namespaces = namespaces;
        }
        internal static string GetRequestType(HttpRequest request, int check1, int check2)
        {
            return request.RequestType;
        }
    }
   
    internal sealed class SettingsRenderer : ProgressControlRenderer<ITemplateRenderable>
    {
        public override void Render(ITemplateRenderable control, HtmlTextWriter writer)
        {
            control.AddAttributesToRender(writer, UploadProgressBar.DecodeString4(147534966), (((IRenderableControl)control).Parent is ContainerControl) ? UploadProgressBar.DecodeString4(147534963) : null);
            RenderHelper.BeginTag(writer, LicenseHandler.IsNullOrEmpty(control.ScriptText, 915, 901) ? UploadProgressBar.DecodeString5(1898479356) : control.ScriptText, 298, 260);
            if (control.HostControl == null)
            {
                throw new Exception(UploadProgressBar.DecodeText(538865100));
            }
            CspConfigurator.AddAttribute(writer, UploadProgressBar.DecodeText(538865103), BuildWhereCriteriaAction.Concat(((IRenderableControl)control).Key, UploadProgressBar.DecodeString4(147534967), 556, 573), 516, 555);
            if (!this.ReadBoolProperty(control))
            {
                RenderHelper.AddStyle(writer, UploadProgressBar.DecodeString4(147534952), UploadProgressBar.DecodeString5(1898479254), 767, 721);
            }
            RenderHelper.BeginTag(writer, LicenseHandler.IsNullOrEmpty(control.ToolTip, 814, 824) ? UploadProgressBar.DecodeText(538865073) : control.ToolTip, 427, 389);
            control.HostControl.Render(writer);
            writer.RenderEndTag();
            writer.RenderEndTag();
        }
        protected override Dictionary<string, object> GetProgressValues(ITemplateRenderable control)
        {
            Dictionary<string, object> values = null;
            if (control.HostControl != null)
            {
                values = new Dictionary<string, object>();
                if (LicenseHandler.IsNullOrEmpty(((IRenderableControl)control).Key, 373, 355))
                {
                    throw new Exception(UploadProgressBar.LookupString(1604208000));
                }
                values[UploadProgressBar.DecodeText(538865103)] = ((IRenderableControl)control).Key;
                values[UploadProgressBar.DecodeString4(147534953)] = BuildWhereCriteriaAction.Concat(((IRenderableControl)control).Key, UploadProgressBar.LookupString(1604208007), 271, 286);
                if (LicenseHandler.IsNullOrEmpty(control.Key, 485, 499))
                {
                    throw new Exception(UploadProgressBar.DecodeString5(1898479257));
                }
                values[UploadProgressBar.DecodeString(1633892479)] = control.Key;
                if (!LicenseHandler.IsNullOrEmpty(control.Parent, 135, 145))
                {
                    values[UploadProgressBar.DecodeString5(1898479256)] = control.Parent;
                }
                if (!LicenseHandler.IsNullOrEmpty(control.SelectedCssClass, 511, 489))
                {
                    values[UploadProgressBar.DecodeText(538865101)] = control.SelectedCssClass;
                }
                if (!LicenseHandler.IsNullOrEmpty(control.DisabledCssClass, 234, 252))
                {
                    values[UploadProgressBar.DecodeString3(191757982)] = new PathHelper(control.DisabledCssClass);
                }
                if (!string.IsNullOrEmpty(control.HoverCssClass))
                {
                    values[UploadProgressBar.LookupString(1604208006)] = new PathHelper(control.HoverCssClass);
                }
            }
            return values;
        }
        internal static double GetTotalSeconds(ref TimeSpan span, int check1, int check2)
        {
            return span.TotalSeconds;
        }
        internal static object Deserialize(XmlSerializer serializer, XmlReader reader, int check1, int check2)
        {
            return serializer.Deserialize(reader);
        }
        internal static Type GetBaseType(Type type, int check1, int check2)
        {
            return type.BaseType;
        }
    }
   
}

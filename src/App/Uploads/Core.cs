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
using System.Collections.Specialized;
using System.Configuration;
using System.Data.Common;
using System.Collections.Generic;
using System.Web.Compilation;

namespace App.Uploads
{
    internal sealed class ConnectionHelper : global::App.Uploads.ProgressControlRenderer<global::ContainerControl>
    {
        internal static void CloseConnection(global::System.Web.HttpWorkerRequest request, int check1, int check2)
        {
            request.CloseConnection();
        }
        internal static char CharAt(global::System.String text, int index, int check1, int check2)
        {
            return text[index];
        }
        public override void Render(global::ContainerControl control, global::System.Web.UI.HtmlTextWriter writer)
        {
            control.AddAttributesToRender(writer, null, null);
            writer.RenderBeginTag(global::System.Web.UI.HtmlTextWriterTag.Div);
            if (control.HostControl != null)
            {
                foreach (global::System.Web.UI.Control child in control.HostControl.Controls)
                {
                    child.RenderControl(writer);
                }
            }
            writer.RenderEndTag();
        }
        protected override global::System.Collections.Generic.Dictionary<global::System.String, global::System.Object> GetProgressValues(global::ContainerControl control)
        {
            global::System.Collections.Generic.Dictionary<global::System.String, global::System.Object> values;
            values = null;
            if (control.HostControl != null)
            {
                values = new global::System.Collections.Generic.Dictionary<global::System.String, global::System.Object>();
                values["id"] = control.Key;
            }
            return values;
        }
    }
   
    internal sealed class ProgressBarRenderer2 : global::App.Uploads.ProgressControlRenderer<IRenderOptions>
    {
        public override void Render(global::App.Uploads.IRenderOptions control, global::System.Web.UI.HtmlTextWriter writer)
        {
            control.AddAttributesToRender(writer, global::Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString4(147534962), (((global::App.Uploads.IRenderableControl)control).Parent is global::ContainerControl) ? global::Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString4(147534963) : null);
            if (!this.ReadBoolProperty(control))
            {
                global::App.Uploads.RenderHelper.AddStyle(writer, global::Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString(1633892474), global::Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString4(147534964), 739, 717);
            }
            global::App.Uploads.RenderHelper.BeginTag(writer, global::Calsabex.IxleVan.Web.Handlers.LicenseHandler.IsNullOrEmpty(control.Parent, 792, 782) ? global::Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString5(1898479356) : control.Parent, 397, 419);
            if (control.HostControl != null)
            {
                control.HostControl.Render(writer);
            }
            writer.RenderEndTag();
        }
        protected override global::System.Collections.Generic.Dictionary<global::System.String, global::System.Object> GetProgressValues(global::App.Uploads.IRenderOptions control)
        {
            global::System.Collections.Generic.Dictionary<global::System.String, global::System.Object> values;
            values = null;
            if (control.HostControl != null)
            {
                values = new global::System.Collections.Generic.Dictionary<global::System.String, global::System.Object>();
                values[global::Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString3(191757983)] = ((global::App.Uploads.IRenderableControl)control).Key;
                if (!global::Calsabex.IxleVan.Web.Handlers.LicenseHandler.IsNullOrEmpty(control.Key, 343, 321))
                {
                    values[global::Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString4(147534965)] = control.Key;
                }
                if (!global::Calsabex.IxleVan.Web.Handlers.LicenseHandler.IsNullOrEmpty(control.Culture, 739, 757))
                {
                    values[global::Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeText(538865102)] = new PathHelper(control.Culture);
                }
                if (!global::Calsabex.IxleVan.Web.Handlers.LicenseHandler.IsNullOrEmpty(control.Alignment, 835, 853))
                {
                    values[global::Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString2(1093363732)] = new PathHelper(control.Alignment);
                }
                if (!global::Calsabex.IxleVan.Web.Handlers.LicenseHandler.IsNullOrEmpty(control.Style, 530, 516))
                {
                    values[global::Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString(1633892473)] = new PathHelper(control.Style);
                }
                if (control.Visible != null)
                {
                    values[global::Calsabex.IxleVan.Web.Mvc.UploadProgressBar.LookupString(1604208001)] = control.Visible;
                }
                if (control.Enabled != null)
                {
                    values[global::Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString2(1093363731)] = control.Enabled;
                }
            }
            return values;
        }
        internal static global::System.String SliceText(global::System.String text, int startIndex, int length, int check1, int check2)
        {
            return text.Substring(startIndex, length);
        }
        internal static global::System.Configuration.ConnectionStringSettings FindConnectionString(global::System.Configuration.ConnectionStringSettingsCollection settings, global::System.String name, int check1, int check2)
        {
            return settings[name];
        }
        internal static global::System.String[] GetKeys(global::System.Collections.Specialized.NameValueCollection collection, int check1, int check2)
        {
            return collection.AllKeys;
        }
    }
   
}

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
using Calsabex.IxleVan.Web.Handlers;
using Calsabex.IxleVan.Web.Mvc;

namespace App.Uploads
{
    internal sealed class ConnectionHelper : ProgressControlRenderer<ContainerControl>
    {
        internal static void CloseConnection(HttpWorkerRequest request, int check1, int check2)
        {
            request.CloseConnection();
        }
        internal static char CharAt(string text, int index, int check1, int check2)
        {
            return text[index];
        }
        public override void Render(ContainerControl control, HtmlTextWriter writer)
        {
            control.AddAttributesToRender(writer, null, null);
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            if (control.HostControl != null)
            {
                foreach (Control child in control.HostControl.Controls)
                {
                    child.RenderControl(writer);
                }
            }
            writer.RenderEndTag();
        }
        protected override Dictionary<string, object> GetProgressValues(ContainerControl control)
        {
            Dictionary<string, object> values = null;
            if (control.HostControl != null)
            {
                values = new Dictionary<string, object>();
                values["id"] = control.Key;
            }
            return values;
        }
    }
   
    internal sealed class ProgressBarRenderer2 : ProgressControlRenderer<IRenderOptions>
    {
        public override void Render(IRenderOptions control, HtmlTextWriter writer)
        {
            control.AddAttributesToRender(writer, UploadProgressBar.DecodeString4(147534962), (((IRenderableControl)control).Parent is ContainerControl) ? UploadProgressBar.DecodeString4(147534963) : null);
            if (!this.ReadBoolProperty(control))
            {
                RenderHelper.AddStyle(writer, UploadProgressBar.DecodeString(1633892474), UploadProgressBar.DecodeString4(147534964), 739, 717);
            }
            RenderHelper.BeginTag(writer, LicenseHandler.IsNullOrEmpty(control.Parent, 792, 782) ? UploadProgressBar.DecodeString5(1898479356) : control.Parent, 397, 419);
            if (control.HostControl != null)
            {
                control.HostControl.Render(writer);
            }
            writer.RenderEndTag();
        }
        protected override Dictionary<string, object> GetProgressValues(IRenderOptions control)
        {
            Dictionary<string, object> values = null;
            if (control.HostControl != null)
            {
                values = new Dictionary<string, object>();
                values[UploadProgressBar.DecodeString3(191757983)] = ((IRenderableControl)control).Key;
                if (!LicenseHandler.IsNullOrEmpty(control.Key, 343, 321))
                {
                    values[UploadProgressBar.DecodeString4(147534965)] = control.Key;
                }
                if (!LicenseHandler.IsNullOrEmpty(control.Culture, 739, 757))
                {
                    values[UploadProgressBar.DecodeText(538865102)] = new PathHelper(control.Culture);
                }
                if (!LicenseHandler.IsNullOrEmpty(control.Alignment, 835, 853))
                {
                    values[UploadProgressBar.DecodeString2(1093363732)] = new PathHelper(control.Alignment);
                }
                if (!LicenseHandler.IsNullOrEmpty(control.Style, 530, 516))
                {
                    values[UploadProgressBar.DecodeString(1633892473)] = new PathHelper(control.Style);
                }
                if (control.Visible != null)
                {
                    values[UploadProgressBar.LookupString(1604208001)] = control.Visible;
                }
                if (control.Enabled != null)
                {
                    values[UploadProgressBar.DecodeString2(1093363731)] = control.Enabled;
                }
            }
            return values;
        }
        internal static string SliceText(string text, int startIndex, int length, int check1, int check2)
        {
            return text.Substring(startIndex, length);
        }
        internal static ConnectionStringSettings FindConnectionString(ConnectionStringSettingsCollection settings, string name, int check1, int check2)
        {
            return settings[name];
        }
        internal static string[] GetKeys(NameValueCollection collection, int check1, int check2)
        {
            return collection.AllKeys;
        }
    }
   
}

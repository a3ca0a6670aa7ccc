/*
 * Registers client-side progress options for a control and leaves the markup to subclasses. The
 * constructor picks a display mode and an identifier once, from the generic type. Render(T) asks
 * the subclass for an option dictionary. When one comes back, it adds a script entry for the host
 * control under that identifier and mode.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Web.UI;
using Calsabex.IxleVan.Web.Mvc;

namespace App.Uploads
{
    internal abstract class ProgressControlRenderer<T> : IAttributeWriter where T : IRenderableControl
    {
        private readonly string _id;
        private readonly int _displayMode;
        private Type _controlType = typeof(Control);

        public ProgressControlRenderer()
        {
            // Branches are tried in order, and the first listed type that can be assigned to T
            // wins. If none matches, the mode stays 0 and the identifier stays null. The last
            // branch sets mode 4 but leaves the identifier null.
            if (typeof(T).IsAssignableFrom(typeof(IUploadElementOptions)))
            {
                _displayMode = 0;
                _id = UploadProgressBar.DecodeString2(1093363823);
            }
            else if (typeof(T).IsAssignableFrom(typeof(ITemplateOptions)))
            {
                _displayMode = 1;
                _id = UploadProgressBar.DecodeString4(147534859);
            }
            else if (typeof(T).IsAssignableFrom(typeof(IRenderOptions)))
            {
                _displayMode = 1;
                _id = UploadProgressBar.DecodeString3(191758055);
            }
            else if (typeof(T).IsAssignableFrom(typeof(ITemplateRenderable)))
            {
                _displayMode = 2;
                _id = UploadProgressBar.DecodeString(1633892359);
            }
            else if (typeof(T).IsAssignableFrom(typeof(ContainerControl)))
            {
                _displayMode = 3;
                _id = UploadProgressBar.DecodeString4(147534860);
            }
            else if (typeof(T).IsAssignableFrom(typeof(ITemplateBinding)))
            {
                _displayMode = 4;
            }
        }

        public virtual void Render(T control)
        {
            Dictionary<string, object> clientOptions = GetProgressValues(control);

            // A null dictionary means nothing is registered for this control.
            if (clientOptions != null)
                ProgressScripts.AddScriptEntry(control.HostControl, _id, _displayMode, clientOptions);
        }

        void IAttributeWriter.Render(IRenderableControl control)
        {
            // Throws InvalidCastException when the control is not a T.
            Render((T)control);
        }

        void IAttributeWriter.Render(IRenderableControl control, HtmlTextWriter output)
        {
            Render((T)control, output);

            // The wrapper is written after the subclass markup and is skipped when there is no
            // host control.
            if (control.HostControl != null)
                ProgressScripts.RenderWrapper(control.HostControl, output);
        }

        public abstract void Render(T control, HtmlTextWriter output);

        protected abstract Dictionary<string, object> GetProgressValues(T control);

        protected bool ReadBoolProperty(T control)
        {
            if (control is Control)
            {
                try
                {
                    // Reads a non-public instance property through reflection, looked up on
                    // Control. A null or non-bool result becomes a null bool?, and
                    // GetValueOrDefault turns that into false.
                    bool? value = Template.InvokeMember(_controlType, UploadProgressBar.DecodeText(538865085), BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetProperty, null, control, null, 758, 767) as bool?;
                    return value.GetValueOrDefault();
                }
                catch (MissingMemberException)
                {
                    // The property's name comes from a string accessor: Control may have none.
                }
            }
            return false;
        }
    }
}

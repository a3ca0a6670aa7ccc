/*
 * Holds an ordered script fragment and offers thin static wrappers over configuration, page and
 * HTML-writer calls.
 */
using System.Configuration;
using System.Web.UI;

namespace App.Uploads
{
    internal partial class RenderHelper
    {
        private int _order;
        private string _script;

        /// <summary>
        /// The setter is private, so Order is set only from inside this class.
        /// </summary>
        public int Order
        {
            get { return this._order; }
            private set { this._order = value; }
        }

        public string Script
        {
            get { return this._script; }
            private set { this._script = value; }
        }

        internal static bool RemoveConfigEntry(ConfigurationPropertyCollection elements, string elementName, int key1, int key2)
        {
            // Returns the collection's own result, which is false when no property of that name
            // was present.
            return elements.Remove(elementName);
        }

        internal static object GetConfigSection(string sectionName, int key1, int key2)
        {
            // ConfigurationManager returns null when no section of that name is configured.
            return System.Configuration.ConfigurationManager.GetSection(sectionName);
        }

        internal static Page GetOwnerPage(Control control, int key1, int key2)
        {
            return control.Page;
        }

        internal static void BeginTag(HtmlTextWriter writer, string tagName, int key1, int key2)
        {
            // Opens the tag with any attributes or styles queued before it. The caller must close
            // it later with RenderEndTag.
            writer.RenderBeginTag(tagName);
        }

        internal static void AddStyle(HtmlTextWriter writer, string name, string value, int key1, int key2)
        {
            // The style is queued for the next tag that is begun, so call this before BeginTag.
            writer.AddStyleAttribute(name, value);
        }
    }
}

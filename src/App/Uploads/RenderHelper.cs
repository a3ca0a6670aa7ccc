using System.Configuration;
using System.Web.UI;

namespace App.Uploads
{
    internal partial class RenderHelper
    {
        private int _id;
        private string _caption;

        /// <summary>
        /// The setter is private, so ID is set only from inside this class.
        /// </summary>
        public int ID
        {
            get { return this._id; }
            private set { this._id = value; }
        }

        public string Caption
        {
            get { return this._caption; }
            private set { this._caption = value; }
        }

        /// <summary>
        /// Returns the result of Remove on the collection; the two trailing integers are ignored
        /// here and in the other helpers below.
        /// </summary>
        internal static bool RemoveConfigEntry(ConfigurationPropertyCollection elements, string elementName, int key1, int key2)
        {
            return elements.Remove(elementName);
        }

        internal static object GetConfigSection(string sectionName, int key1, int key2)
        {
            return System.Configuration.ConfigurationManager.GetSection(sectionName);
        }

        /// <summary>
        /// Returns whatever Page the control reports, which may be null before the control is added
        /// to a page.
        /// </summary>
        internal static Page GetOwnerPage(Control control, int key1, int key2)
        {
            return control.Page;
        }

        /// <summary>
        /// Each begun tag has to be closed later with a matching end call on the same writer.
        /// </summary>
        internal static void BeginTag(HtmlTextWriter writer, string tagName, int key1, int key2)
        {
            writer.RenderBeginTag(tagName);
        }

        internal static void AddStyle(HtmlTextWriter writer, string name, string value, int key1, int key2)
        {
            writer.AddStyleAttribute(name, value);
        }
    }
}

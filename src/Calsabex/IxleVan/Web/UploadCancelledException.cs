/*
 * Defines a cancellation exception with only a parameterless constructor, next to three
 * single-call helpers.
 */
using System;
using System.Collections.Specialized;
using System.Web.UI;

namespace Calsabex.IxleVan.Web
{
    public class UploadCancelledException : Exception
    {
        public UploadCancelledException()
        {
        }

        internal static bool HasPrefix(string text, string prefix, StringComparison comparison, int key1, int key2)
        {
            return text.StartsWith(prefix, comparison);
        }

        internal static ControlCollection GetChildControls(Control control, int key1, int key2)
        {
            return control.Controls;
        }

        internal static void CopyEntries(NameValueCollection target, NameValueCollection source, int key1, int key2)
        {
            // Adding a collection appends its values. A key present in both keeps its old values
            // and gains the new ones.
            target.Add(source);
        }
    }
}

/*
 * Wraps single framework calls (virtual-path mapping, lowercasing, builder and string lengths,
 * collection enumerators, a URL path, the app-path modifier and web resource URLs) in static
 * methods that each take two extra integers and return the wrapped result only once the XOR of
 * those integers equals a constant fixed per method. Callers must pass a matching pair, or the
 * method does not return. The Location property is separate from these methods: it holds one
 * string set by the constructor, and none of the static methods read it.
 */
namespace App.Uploads
{
    using System;
    using System.Collections;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Text;
    using System.Web;
    using System.Web.Hosting;
    using System.Web.UI;

    internal sealed class PathHelper
    {
        private string location;

        public PathHelper(string location)
        {
            this.Location = location;
        }

        /// <summary>
        /// The setter is private, so the value given to the constructor stays fixed for the
        /// object's lifetime.
        /// </summary>
        public string Location
        {
            get { return this.location; }
            private set
            {
                this.location = value;
            }
        }

        /// <summary>
        /// An XOR of 24 maps the virtual path to a physical one through HostingEnvironment.MapPath,
        /// and 25 lowercases it using the current culture; with any other value the loop keeps
        /// running and the method never returns.
        /// </summary>
        internal static string ResolvePath(string path, int key, int check)
        {
            while (true)
            {
                switch (check ^ key)
                {
                    case 24:
                        return HostingEnvironment.MapPath(path);
                    case 25:
                        return path.ToLower();
                }
            }
        }

        internal static int GetBuilderLength(StringBuilder builder, int key, int check)
        {
            // The loop body is empty, so control reaches the return only when the XOR is 10, for
            // example key 3 with check 9.
            while ((check ^ key) != 10)
            {
            }
            return builder.Length;
        }

        internal static IEnumerator GetEntries(NameObjectCollectionBase collection, int key, int check)
        {
            while ((check ^ key) != 10)
            {
            }
            return collection.GetEnumerator();
        }

        internal static string GetBuilderPath(UriBuilder builder, int key, int check)
        {
            while ((check ^ key) != 32)
            {
            }
            return builder.Path;
        }

        /// <summary>
        /// The renderer calls this method with 576 and 574, and with 974 and 944; both pairs XOR to
        /// 126, so each call returns the modified URL.
        /// </summary>
        internal static string ApplyAppPath(HttpResponse r, string url, int key, int check)
        {
            while ((check ^ key) != 126)
            {
            }
            return r.ApplyAppPathModifier(url);
        }

        /// <summary>
        /// Gets a URL that can be used by the browser to retrieve the specified Web resource.
        /// </summary>
        /// <param name="type">The type from the same assembly as the resource.</param>
        /// <param name="resourceName">The name of the resource.</param>
        /// <returns>
        /// The URL, including an encoded query string, that is used to retrieve the
        /// Web resource.
        /// </returns>
        internal static string GetResourceUrl(ClientScriptManager cm, Type type, string resourceName, int key, int check)
        {
            while ((check ^ key) != 32)
            {
            }
            return cm.GetWebResourceUrl(type, resourceName);
        }

        internal static IEnumerator GetPropertyEnumerator(PropertyDescriptorCollection properties, int key, int check)
        {
            while ((check ^ key) != 93)
            {
            }
            return properties.GetEnumerator();
        }

        /// <summary>
        /// A null text throws NullReferenceException when Length is read, and an empty string gives
        /// 0.
        /// </summary>
        internal static int GetTextLength(string text, int key, int check)
        {
            while ((check ^ key) != 64)
            {
            }
            return text.Length;
        }
    }
}

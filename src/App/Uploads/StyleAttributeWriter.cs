/*
 * Turns a name and a dictionary of option values into one script line, which the base class keeps
 * with its order. Each entry is written as its key, a separator and its value, formatted by the
 * value's runtime type. Entries are joined by a second separator, and the line is then closed. The
 * other static methods are single-call wrappers over networking, URI, type and string members.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using Calsabex.IxleVan.Storage;
using Calsabex.IxleVan.Storage.Streams;
using Calsabex.IxleVan.Web.Controls.Design;
using Calsabex.IxleVan.Web.Handlers;
using Calsabex.IxleVan.Web.Mvc;

namespace App.Uploads
{
    internal sealed class StyleAttributeWriter : RenderHelper
    {
        public StyleAttributeWriter(string name, Dictionary<string, object> values, int order) : base(StyleAttributeWriter.BuildScript(name, values), order)
        {
        }

        private static string BuildScript(string name, Dictionary<string, object> values)
        {
            StringBuilder builder = new StringBuilder();
            IxleVanDesigner.Append(builder, Template.Concat(UploadProgressBar.DecodeString2(1093363822), name, UploadProgressBar.DecodeString5(1898479339), 547, 554), 792, 836);

            // The flag puts the joining separator only between entries. Two entries get one
            // separator, and an empty dictionary yields just the opening and the closing line.
            bool first = true;
            foreach (KeyValuePair<string, object> item in values)
            {
                if (!first)
                    IxleVanDesigner.Append(builder, UploadProgressBar.DecodeString5(1898479338), 397, 465);
                else
                    first = false;

                string value;
                // Null is handled first because every is-check is false for null, so it would
                // otherwise reach the general formatter.
                if (item.Value == null)
                {
                    value = UploadProgressBar.LookupString(1604208095);
                }
                else if (item.Value is string)
                {
                    // Strings pass through four replacements in a fixed order, each working on the
                    // previous result. The result is then wrapped in the same text on both sides.
                    value = Template.Concat(UploadProgressBar.LookupString(1604208115), SqlClientReadStream.ReplaceText(SqlClientReadStream.ReplaceText(SqlClientReadStream.ReplaceText(SqlClientReadStream.ReplaceText((string)item.Value, UploadProgressBar.DecodeString4(147534861), UploadProgressBar.DecodeString5(1898479341), 343, 281), UploadProgressBar.DecodeString3(191758054), UploadProgressBar.DecodeString2(1093363821), 739, 685), UploadProgressBar.DecodeString(1633892358), UploadProgressBar.DecodeString4(147534862), 835, 781), UploadProgressBar.DecodeText(538865082), UploadProgressBar.DecodeString3(191758053), 530, 604), UploadProgressBar.LookupString(1604208115), 591, 582);
                }
                else if (item.Value is PathHelper)
                {
                    value = ((PathHelper)item.Value).Location;
                }
                else if (item.Value is bool)
                {
                    value = PathHelper.ResolvePath(BuildWhereCriteriaAction.FormatValue(item.Value, 1005, 988), 272, 265);
                }
                else if (item.Value is float)
                {
                    // The invariant culture keeps the decimal separator fixed whatever culture the
                    // server runs under.
                    value = ((float)item.Value).ToString(UploadProgressBar.LookupString(1604208011), CancelHandler.GetInvariantCulture(758, 693));
                }
                else if (item.Value is Dictionary<string, string>)
                {
                    value = JsonWriter.Serialize((Dictionary<string, string>)item.Value);
                }
                else
                {
                    value = BuildWhereCriteriaAction.FormatValue(item.Value, 955, 906);
                }

                builder.Append(item.Key + UploadProgressBar.DecodeText(538865083) + value);
            }

            // AppendLine ends the script with a line break after the closing text.
            builder.AppendLine(UploadProgressBar.DecodeString4(147534863));
            return builder.ToString();
        }

        internal static void SetConnectionLimit(ServicePoint servicePoint, int limit, int key1, int key2)
        {
            servicePoint.ConnectionLimit = limit;
        }

        internal static string GetAbsolutePath(Uri uri, int key1, int key2)
        {
            // Uri.AbsolutePath throws InvalidOperationException for a relative Uri.
            return uri.AbsolutePath;
        }

        internal static bool IsAssignable(Type target, Type source, int key1, int key2)
        {
            // Arguments are target then source. The result is true when a value of the source type
            // can be stored in a variable of the target type.
            return target.IsAssignableFrom(source);
        }

        internal static int GetTextLength(string text, int key1, int key2)
        {
            return text.Length;
        }
    }
}

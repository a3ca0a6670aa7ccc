/*
 * Builds brace-delimited text of name/value entries in a StringBuilder. Serialize opens with '{',
 * hands each dictionary entry to AppendPair, and closes with '}'. AppendPair, AppendFloat and
 * AppendLong share one rule: they insert a separator only when the builder already holds more than
 * one character. The remaining members each forward to a single framework call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.Serialization;
using System.Text;
using System.Web;
using System.Web.UI;
using Calsabex.IxleVan.Storage.Streams;
using Calsabex.IxleVan.Web.Mvc;
using Calsabex.IxleVan.Web.SessionStorage;

namespace App.Uploads
{
    internal static class JsonWriter
    {
        /// <summary>
        /// Entries come out in the dictionary's enumeration order; with an empty dictionary the
        /// loop adds nothing, so the result holds only what the two Append calls write.
        /// </summary>
        internal static string Serialize(Dictionary<string, string> values)
        {
            StringBuilder builder = new StringBuilder();
            SessionStateSessionStorageProvider.Append(builder, '{', 715, 708);
            foreach (KeyValuePair<string, string> kvp in values)
            {
                JsonWriter.AppendPair(builder, kvp.Key, kvp.Value);
            }
            SessionStateSessionStorageProvider.Append(builder, '}', 200, 199);
            return builder.ToString();
        }

        internal static void AppendPair(StringBuilder builder, string name, string value)
        {
            // Comparing with 1 rather than 0 treats a builder holding only the opening character
            // from Serialize as empty, so the first entry gets no leading separator.
            if (PathHelper.GetBuilderLength(builder, 895, 885) > 1)
            {
                DatabaseStreamBase.Append(builder, UploadProgressBar.DecodeString(1633892363), 532, 537);
            }
            // A null value skips the substitutions, and the concatenation below turns null into an
            // empty string, so the entry is still written with an empty value.
            if (value != null)
            {
                // Three ReplaceText passes and a final string.Replace run in sequence, so each
                // later substitution sees the output of the earlier ones, and reordering them can
                // change the result.
                value = SqlClientReadStream.ReplaceText(SqlClientReadStream.ReplaceText(SqlClientReadStream.ReplaceText(value, UploadProgressBar.DecodeString3(191758051), UploadProgressBar.DecodeString2(1093363813), 201, 135), UploadProgressBar.DecodeString(1633892362), UploadProgressBar.DecodeString4(147534868), 983, 921), UploadProgressBar.DecodeText(538865056), UploadProgressBar.DecodeString3(191758050), 1010, 956).Replace(UploadProgressBar.LookupString(1604208115), UploadProgressBar.DecodeString(1633892361));
            }
            builder.Append(name + UploadProgressBar.DecodeString(1633892360) + value + UploadProgressBar.DecodeString3(191758049));
        }

        internal static void AppendFloat(StringBuilder builder, string name, float value)
        {
            if (PathHelper.GetBuilderLength(builder, 538, 528) > 1)
            {
                DatabaseStreamBase.Append(builder, UploadProgressBar.DecodeText(538865049), 278, 283);
            }
            // InvariantCulture keeps the number's decimal separator fixed whatever the server's
            // culture setting is.
            builder.Append(name + UploadProgressBar.DecodeString(1633892367) + value.ToString(UploadProgressBar.DecodeString(1633892366), CultureInfo.InvariantCulture));
        }

        internal static void AppendLong(StringBuilder builder, string name, long value)
        {
            if (PathHelper.GetBuilderLength(builder, 977, 987) > 1)
            {
                DatabaseStreamBase.Append(builder, UploadProgressBar.LookupString(1604208114), 959, 946);
            }
            builder.Append(name + UploadProgressBar.DecodeText(538865057) + value.ToString());
        }

        internal static void AddIntegerValue(SerializationInfo info, string name, int value, int first, int second)
        {
            info.AddValue(name, value);
        }

        /// <summary>
        /// Guid.ToString throws FormatException for an unrecognized format string, while a null or
        /// empty format gives the default hyphenated form.
        /// </summary>
        internal static string FormatGuid(ref Guid guid, string format, int first, int second)
        {
            return guid.ToString(format);
        }

        internal static ClientScriptManager GetClientScript(Page page, int first, int second)
        {
            return page.ClientScript;
        }

        internal static MethodBuilder DefineMethodBuilder(TypeBuilder typeBuilder, string name, MethodAttributes attributes, int first, int second)
        {
            return typeBuilder.DefineMethod(name, attributes);
        }

        internal static bool IsBodyPreloaded(HttpWorkerRequest workerRequest, int first, int second)
        {
            return workerRequest.IsEntireEntityBodyIsPreloaded();
        }

    }
}

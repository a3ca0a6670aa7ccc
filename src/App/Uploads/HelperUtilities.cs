/*
 * String helpers that split a string once at a delimiter, split a semicolon list while keeping
 * quoted sections whole, and copy query-string pairs into a dictionary.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;

namespace App.Uploads
{
    internal static class HelperUtilities
    {
        internal static string[] SplitAtDelimiter(string metadata, char delimiter)
        {
            string[] parts;
            int index = metadata.IndexOf(delimiter);

            // Only the first delimiter counts, so "a=b=c" with '=' gives ["a", "b=c"]. A delimiter
            // at index 0, or none at all, gives one item holding the whole string.
            if (index > 0)
            {
                parts = new string[2];

                parts[0] = metadata.Substring(0, index);
                parts[1] = metadata.Substring(index + 1);
            }
            else
            {
                parts = new string[1];

                parts[0] = metadata;
            }

            return parts;
        }

        internal static string[] SplitQuotedList(string keyList)
        {
            List<string> keys = new List<string>();

            int keyStartIndex = 0;
            int keyEndIndex = 0;
            int keyDelimiterIndex;

            // For a;"b;c";d the first pass finds ';' at 1 before the quote at 2, giving a. Next
            // the quote comes first, so the search skips past the closing quote at 6 to the ';' at
            // 7, giving "b;c" with its quotes kept. Then d runs to the end. Empty input gives an
            // empty array, and a trailing ';' adds an empty last item.
            while (keyEndIndex < keyList.Length)
            {
                keyEndIndex = keyList.IndexOf('"', keyStartIndex);
                keyDelimiterIndex = keyList.IndexOf(';', keyStartIndex);

                if (keyEndIndex != -1 && keyDelimiterIndex >= keyEndIndex)
                {
                    // quoted part - take the delimiter after the closing quote
                    keyEndIndex = keyList.IndexOf('"', keyEndIndex + 1);
                    // Without a closing quote, the item runs to the end.
                    if (keyEndIndex != -1)
                        keyEndIndex = keyList.IndexOf(';', keyEndIndex);
                }
                else
                {
                    // delimiter
                    keyEndIndex = keyDelimiterIndex;
                }

                // last one
                if (keyEndIndex == -1)
                    keyEndIndex = keyList.Length;

                keys.Add(keyList.Substring(keyStartIndex, keyEndIndex - keyStartIndex));
                keyStartIndex = keyEndIndex + 1;
            }

            return keys.ToArray();
        }

        internal static void FillDictionary(string sourceValue, Dictionary<string, string> destinationDictionary)
        {
            // ParseQueryString URL-decodes names and values. A name repeated in the source comes
            // back as one comma-joined value, and it overwrites any existing dictionary entry with
            // the same key.
            NameValueCollection nameValueCollection = HttpUtility.ParseQueryString(sourceValue);
            string[] keys = nameValueCollection.AllKeys;

            for (int i = 0; i < keys.Length; i++)
            {
                string key = keys[i];

                // An item with no '=' has no key, and is skipped.
                if (key != null)
                    destinationDictionary[key] = nameValueCollection[key];
            }
        }
    }
}

/*
 * Accumulates the header block of a part from raw bytes and exposes it as name/value pairs. Parse
 * may be called on successive buffers; the state and the decoded text carry over between calls
 * until a blank line ends the block. After that, FoundHeaders is true and Headers parses the text.
 * Reset clears both for the next block.
 */
using System;
using System.Collections.Specialized;
using System.Text;

namespace App.Uploads
{
    internal sealed class HeaderParser
    {
        private enum HeaderState
        {
            Start = 0,
            Name = 1,
            Colon = 2,
            Value = 3,
            End = 4
        }

        private StringBuilder builder;
        private Encoding encoding;
        private bool foundHeaders;
        private HeaderState state;

        public NameValueCollection Headers
        {
            get
            {
                NameValueCollection collection = new NameValueCollection();

                string[] lines = builder.ToString().Split('\n');

                foreach (string line in lines)
                {
                    int index = line.IndexOf(':');

                    // no colon
                    if (index <= 0)
                        continue;

                    // Lines are split on LF only, and Trim drops a leftover CR. A repeated name
                    // keeps only its last value, because assigning through the indexer replaces
                    // the earlier one.
                    collection[line.Substring(0, index).Trim()] = line.Substring(index + 1).Trim();
                }

                return collection;
            }
        }

        public bool FoundHeaders
        {
            get { return foundHeaders; }
        }

        public HeaderParser(Encoding encoding)
        {
            this.encoding = encoding;

            this.Reset();
        }

        public void Reset()
        {
            builder = new StringBuilder();

            foundHeaders = false;
            state = HeaderState.Start;
        }

        public int Parse(byte[] buffer, int offset)
        {
            int returnCount = 0;

            // Each byte is cast straight to char, so only CR and LF move the state, and any other
            // byte sends it back to Start. Both CR LF CR LF and LF LF reach End. For "A:
            // b\r\n\r\nX" the loop stops after the second LF with returnCount 8, and X is left for
            // the caller.
            for (int i = offset; i < buffer.Length && state != HeaderState.End; i++, returnCount++)
            {
                char c = (char)buffer[i];

                if (c == '\r')
                {
                    if (state == HeaderState.Start)
                        state = HeaderState.Name;
                    else if (state == HeaderState.Name || state == HeaderState.Colon)
                        state = HeaderState.Value;

                    continue;
                }

                if (c == '\n')
                {
                    if (state == HeaderState.Start || state == HeaderState.Name)
                        state = HeaderState.Colon;
                    else if (state == HeaderState.Colon || state == HeaderState.Value)
                        state = HeaderState.End;

                    continue;
                }

                state = HeaderState.Start;
            }

            builder.Append(encoding.GetString(buffer, offset, returnCount));

            if (state == HeaderState.End)
            {
                foundHeaders = true;

                // remove the trailing blank line
                string ending = builder.ToString(builder.Length - 4, 4);

                // With a CR LF CR LF ending, the third of the last four chars is CR and all four
                // are cut. With LF LF it is LF, and only those two are cut, so "A: b" remains in
                // both cases.
                if (ending[2] == '\r')
                    builder.Length = builder.Length - 4;
                else if (ending[2] == '\n')
                    builder.Length -= 2;
            }

            return returnCount;
        }

        internal static DateTime AddSecondsTo(ref DateTime value, double seconds, int key1, int key2)
        {
            return value.AddSeconds(seconds);
        }
    }
}

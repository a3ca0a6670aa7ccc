using System;
using System.IO;
using System.Text;

namespace App.Uploads
{
    internal sealed partial class BoundaryScanner : StreamProcessorBase
    {
        private enum SearchState
        {
            Searching = 0,
            Found = 1,
            NotFound = 2
        }

        private byte[] stream;
        private Encoding encoding;
        private byte streamStart;

        private byte[] boundary = new byte[8192];

        public BoundaryScanner(Stream inputStream, IRequestBuffer sink, byte[] stream, Encoding encoding)
            : base(inputStream, sink)
        {
            this.stream = stream;
            this.encoding = encoding;

            streamStart = this.stream[0];
        }

        /// <summary>
        /// Returns the start of the first full match of stream within boundary between index and
        /// count, or -1. A partial match that runs to count returns its start, so the caller can
        /// keep bytes that may continue in the next read.
        /// </summary>
        private int FindEOF(int index, int count)
        {
            int firstConsecutiveMatches = 0;

            int position = Array.IndexOf(boundary, streamStart, index, count - index);

            if (position == -1)
                return position;

            while (position + firstConsecutiveMatches < count)
            {
                if (boundary[position + firstConsecutiveMatches] != stream[firstConsecutiveMatches])
                {
                    // On a mismatch the search resumes after the matched prefix, without retrying
                    // starts inside that prefix.
                    position += firstConsecutiveMatches;
                    position = Array.IndexOf(boundary, streamStart, position, count - position);

                    if (position == -1)
                        break;

                    firstConsecutiveMatches = 0;
                    continue;
                }

                if (++firstConsecutiveMatches == stream.Length)
                    break;
            }

            return position;
        }
    }
}

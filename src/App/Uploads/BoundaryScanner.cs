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

        private byte[] boundary;
        private Encoding encoding;
        private byte boundaryStart;

        private byte[] buffer = new byte[8192];

        public BoundaryScanner(Stream inputStream, IRequestBuffer sink, byte[] boundary, Encoding encoding)
            : base(inputStream, sink)
        {
            this.boundary = boundary;
            this.encoding = encoding;

            boundaryStart = this.boundary[0];
        }

        /// <summary>
        /// Returns the start of the first full match of the boundary within the buffer between index
        /// and count, or -1. A partial match that runs to count returns its start, so the caller can
        /// keep bytes that may continue in the next read.
        /// </summary>
        private int FindBoundary(int index, int count)
        {
            int firstConsecutiveMatches = 0;

            int position = Array.IndexOf(buffer, boundaryStart, index, count - index);

            if (position == -1)
                return position;

            while (position + firstConsecutiveMatches < count)
            {
                if (buffer[position + firstConsecutiveMatches] != boundary[firstConsecutiveMatches])
                {
                    // On a mismatch the search resumes after the matched prefix, without retrying
                    // starts inside that prefix.
                    position += firstConsecutiveMatches;
                    position = Array.IndexOf(buffer, boundaryStart, position, count - position);

                    if (position == -1)
                        break;

                    firstConsecutiveMatches = 0;
                    continue;
                }

                if (++firstConsecutiveMatches == boundary.Length)
                    break;
            }

            return position;
        }
    }
}

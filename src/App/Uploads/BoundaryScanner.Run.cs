using System;
using System.Web;

namespace App.Uploads
{
    internal sealed partial class BoundaryScanner
    {
        /// <summary>
        /// Passes each part to the sink: its headers at its start, its data in chunks, and its end
        /// once the next boundary shows whether another part follows. The line break before a
        /// boundary belongs to the boundary, so the last two bytes of data and any bytes that may
        /// start a boundary are kept for the next read.
        /// </summary>
        public override void Run()
        {
            HeaderParser parser = new HeaderParser(encoding);
            bool inHeaders = false, inPart = false, hadPart = false;
            int count = 0, read;

            try
            {
                do
                {
                    read = bodyStream.Read(buffer, count, buffer.Length - count);
                    count += read;
                    int index = 0;

                    while (index < count)
                    {
                        if (inHeaders)
                        {
                            byte[] rest = new byte[count - index];
                            Buffer.BlockCopy(buffer, index, rest, 0, rest.Length);

                            int used = parser.Parse(rest, 0);
                            if (!parser.FoundHeaders)
                            {
                                parser.Reset();
                                break;
                            }

                            if (hadPart)
                                sink.EndPart(false, true);
                            sink.StartPart(parser.Headers);
                            parser.Reset();
                            index += used;
                            inHeaders = false;
                            inPart = hadPart = true;
                            continue;
                        }

                        int position = FindBoundary(index, count);
                        if (position != -1 && position + boundary.Length <= count)
                        {
                            int end = position;
                            if (end - index >= 2 && buffer[end - 2] == '\r' && buffer[end - 1] == '\n')
                                end -= 2;

                            Pass(index, end, inPart);
                            index = position + boundary.Length;
                            inHeaders = true;
                            inPart = false;
                            continue;
                        }

                        int keep = read == 0 ? count : Math.Max(index, (position == -1 ? count : position) - 2);
                        Pass(index, keep, inPart);
                        index = keep;
                        break;
                    }

                    count -= index;
                    Buffer.BlockCopy(buffer, index, buffer, 0, count);
                }
                while (read > 0);

                if (hadPart)
                    sink.EndPart(true, true);
            }
            catch
            {
                sink.EndPart(false, false);

                throw;
            }
        }

        private void Pass(int index, int end, bool inPart)
        {
            if (inPart && end > index)
                sink.WriteData(ref buffer, index, end - index);
        }

        internal static int ReadRequestBody(HttpWorkerRequest workerRequest, byte[] buffer, int size, int key1, int key2)
        {
            return workerRequest.ReadEntityBody(buffer, size);
        }
    }
}

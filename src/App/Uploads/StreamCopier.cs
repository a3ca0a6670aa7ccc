/*
 * Copies the whole body stream to the sink as one part with no part headers. If anything throws,
 * the part is closed as failed and the exception is rethrown.
 */
using System.IO;

namespace App.Uploads
{
    internal sealed class StreamCopier : StreamProcessorBase
    {
        public StreamCopier(Stream stream, IRequestBuffer sink)
            : base(stream, sink)
        {
        }

        public override void Run()
        {            
            try
            {
                this.sink.StartPart(null);

                byte[] buffer = new byte[8192];
                int bytesRead;

                // WriteData takes the buffer by ref, so the next Read fills whatever array the
                // sink leaves in the variable.
                while ((bytesRead = this.bodyStream.Read(buffer, 0, buffer.Length)) > 0)
                    sink.WriteData(ref buffer, 0, bytesRead);

                sink.EndPart(true, true);
            }
            catch 
            {
                sink.EndPart(false, false);

                throw;
            }
        }
    }
}

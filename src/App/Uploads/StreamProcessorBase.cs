/*
 * Base for processors that read a body stream and pass its contents to a request sink, with Run
 * doing the work.
 */
using System.IO;

namespace App.Uploads
{
    internal abstract class StreamProcessorBase
    {
        protected Stream bodyStream;

        protected IRequestBuffer sink;

        public abstract void Run();

        public StreamProcessorBase(Stream stream, IRequestBuffer sink)
        {
            this.bodyStream = stream;
            this.sink = sink;
        }
    }
}

using System;
using System.Web;

namespace App.Uploads
{
    internal sealed partial class BoundaryScanner
    {
        public override void Run()
        {
            throw new NotImplementedException();
        }

        internal static int ReadRequestBody(HttpWorkerRequest workerRequest, byte[] buffer, int size, int key1, int key2)
        {
            return workerRequest.ReadEntityBody(buffer, size);
        }
    }
}

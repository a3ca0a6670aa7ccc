/*
 * Reads license data out of an XML document into a System.ComponentModel.License subclass, and
 * exposes an HTTP request body as a forward-only, read-only stream. ProductLicense either walks
 * the children of the document's root element, taking a display name from one kind of element and
 * a StringUtil array from another, or is built directly from a single name and value.
 * RequestBodyStream first serves bytes the worker request has already preloaded, then switches to
 * live entity-body reads, keeping its own position across both sources. A zero-byte read while the
 * client is disconnected raises UploadDisconnectedException.
 */
using Microsoft.Win32;
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Web;
using System.Web.Configuration;
using System.Xml;
using Calsabex.IxleVan.Web;

namespace App.Uploads
{
    internal enum LicenseLevel
    {
        WebSite,
        Server,
        PhysicalSite,
        Redistributable,
        Enterprise
    }

    /// <summary>
    /// The values are set explicitly, and NonCommercial is 1 although it is declared after
    /// Commercial, so any cast or numeric comparison depends on these numbers and not on
    /// declaration order.
    /// </summary>
    internal enum LicenseEdition
    {
        Evaluation = 0,
        Commercial = 2,
        NonCommercial = 1
    }

    internal sealed class ProductLicense : System.ComponentModel.License
    {
        private string licenseKey;
        private string displayName;
        /// <summary>
        /// Stays null when no root child matches the second lookup name; when several match, the
        /// last one wins because each match reassigns this field.
        /// </summary>
        private StringUtil[] licenses;

        public string DisplayName
        {
            get { return displayName; }
        }

        public StringUtil[] Licenses
        {
            get { return licenses; }
        }

        internal ProductLicense(XmlDocument document)
        {
            licenseKey = ProgressBarRenderer3.GetNodeText(document, 74, 33);

            // Each root child is cast to XmlElement. The try/finally below disposes the enumerator
            // when it is disposable, the same cleanup a foreach loop performs.
            IEnumerator elements = Calsabex.IxleVan.Configuration.UploadProfileElement.GetNodeEnumerator(Calsabex.IxleVan.Web.Mvc.UploadProgressBar.GetChildNodes(Calsabex.IxleVan.Storage.BuildWhereCriteriaAction.GetDocumentElement(document, 605, 620), 88, 86), 813, 775);

            try
            {
                while (elements.MoveNext())
                {
                    XmlElement element = (XmlElement)elements.Current;
                    string name = ProgressBarRenderer3.GetNodeText(element, 44, 64);

                    // Children whose text lookup yields null match neither name and are skipped.
                    if (name == null)
                        continue;

                    if (Calsabex.IxleVan.Configuration.TypeElementBase.AreEqual(name, Calsabex.IxleVan.Web.Mvc.UploadProgressBar.LookupString(1604208078), 433, 442))
                    {
                        // The display-name element contributes only an attribute value; continue
                        // keeps it from being tested against the second name.
                        displayName = ProgressBarRenderer3.GetAttributeValue(element, Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString(1633892408), 306, 345);
                        continue;
                    }

                    if (!Calsabex.IxleVan.Configuration.TypeElementBase.AreEqual(name, Calsabex.IxleVan.Web.Mvc.UploadProgressBar.LookupString(1604208077), 140, 135))
                        continue;

                    // The array is sized from the element's child count, so each child fills
                    // exactly one slot in order.
                    StringUtil[] items = new StringUtil[Calsabex.IxleVan.Web.Controls.Design.FileSelectorDesigner.CountNodes(Calsabex.IxleVan.Web.Mvc.UploadProgressBar.GetChildNodes(element, 436, 442), 105, 75)];

                    int index = 0;
                    IEnumerator children = Calsabex.IxleVan.Configuration.UploadProfileElement.GetNodeEnumerator(Calsabex.IxleVan.Web.Mvc.UploadProgressBar.GetChildNodes(element, 1021, 1011), 685, 647);

                    try
                    {
                        while (children.MoveNext())
                        {
                            items[index] = new StringUtil((XmlElement)children.Current);
                            index++;
                        }
                    }
                    finally
                    {
                        IDisposable childrenDisposable = children as IDisposable;

                        if (childrenDisposable != null)
                            childrenDisposable.Dispose();
                    }

                    // The array is assigned only after all of its slots are filled.
                    licenses = items;
                }
            }
            finally
            {
                IDisposable elementsDisposable = elements as IDisposable;

                if (elementsDisposable != null)
                    elementsDisposable.Dispose();
            }
        }

        /// <summary>
        /// Builds a license holding a single StringUtil entry with no key and a fixed display name,
        /// without any XML.
        /// </summary>
        internal ProductLicense(string name, string value)
        {
            licenseKey = null;
            displayName = Calsabex.IxleVan.Web.Mvc.UploadProgressBar.DecodeString(1633892415);
            licenses = new[] { new StringUtil(name, value) };
        }

        /// <summary>
        /// Null for licenses built from a name and value.
        /// </summary>
        public override string LicenseKey
        {
            get { return licenseKey; }
        }

        /// <summary>
        /// Holds no unmanaged resources, so there is nothing to release.
        /// </summary>
        public override void Dispose()
        {
        }

        /// <summary>
        /// key1 and key2 are ignored; the result is just the type's full name.
        /// </summary>
        internal static string GetTypeName(Type type, int key1, int key2)
        {
            return type.FullName;
        }
    }

    internal sealed class RequestBodyStream : Stream
    {
        private HttpWorkerRequest worker;
        private long position;
        private byte[] preloaded;
        /// <summary>
        /// Starts true and is cleared once the preloaded bytes are used up or when there are none,
        /// after which every read goes to the worker.
        /// </summary>
        private bool usePreloaded;
        private long length;

        public override bool CanRead
        {
            get { return true; }
        }

        public override bool CanSeek
        {
            get { return false; }
        }

        public override bool CanWrite
        {
            get { return false; }
        }

        public override long Position
        {
            get { return position; }
            set { throw new NotSupportedException(); }
        }

        public override long Length
        {
            get { return length; }
        }

        public RequestBodyStream(HttpWorkerRequest workerRequest)
        {
            usePreloaded = true;
            worker = workerRequest;
            preloaded = Calsabex.IxleVan.Storage.Streams.SqlFileStreamWriteStream.GetPreloadedBody(workerRequest, 140, 201);
            // The total length comes from parsing a known request header as a 64-bit number.
            length = Calsabex.IxleVan.Web.Controls.CalsabexScriptRenderer.ParseInt64(Calsabex.IxleVan.Web.Controls.Design.StringToDictionaryConverter.GetKnownHeader(workerRequest, 11, 767, 703), 485, 459);

            if (preloaded == null || preloaded.Length == 0)
            {
                usePreloaded = false;
            }
        }

        public override void Flush()
        {
            throw new NotSupportedException();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            int bytesRead = 0;

            // Returns 0 when the two GetStreamValue results are equal, without touching position
            // or checking the connection.
            if (Calsabex.IxleVan.Storage.NullUploadStreamProvider.GetStreamValue(this, 271, 343) == Calsabex.IxleVan.Storage.NullUploadStreamProvider.GetStreamValue(this, 66, 21))
                return 0;

            if (usePreloaded)
            {
                bytesRead = ReadPreloaded(buffer, offset, count);

                // A short copy means the preloaded bytes ran out before the request was filled.
                if (bytesRead < count)
                {
                    if (Calsabex.IxleVan.Web.Controls.FileListElement.IsConnected(worker, 331, 342) && !JsonWriter.IsBodyPreloaded(worker, 500, 401))
                    {
                        // The live read is clamped from the position after the preloaded bytes.
                        position += bytesRead;
                        int liveRead = ReadEntityBody(buffer, offset + bytesRead, count - bytesRead);
                        // Undone because the combined preloaded plus live count is added to
                        // position once, after the branches.
                        position -= bytesRead;
                        bytesRead += liveRead;
                    }

                    // Cleared after any short preloaded read, even when the live read filled the
                    // rest.
                    usePreloaded = false;
                }
            }
            else if (!JsonWriter.IsBodyPreloaded(worker, 586, 559) || preloaded == null || length > preloaded.Length)
            {
                // Reads live when the body was not fully preloaded or is longer than the preloaded
                // bytes; any exception is turned into zero bytes, which leads to the disconnect
                // check below.
                try
                {
                    bytesRead = ReadEntityBody(buffer, offset, count);
                }
                catch
                {
                    bytesRead = 0;
                }
            }

            position += bytesRead;

            // Zero bytes from a connected client is returned as end of data; only a disconnected
            // client raises the exception.
            if (bytesRead == 0)
            {
                if (!worker.IsClientConnected())
                {
                    throw new UploadDisconnectedException();
                }
            }

            return bytesRead;
        }

        /// <summary>
        /// Copies up to count bytes starting at position. For example, with 100 preloaded bytes,
        /// position 80 and count 50, it copies the remaining 20.
        /// </summary>
        private int ReadPreloaded(byte[] buffer, int offset, int count)
        {
            int bytesRead;

            if (position + count < preloaded.Length)
            {
                bytesRead = count;
            }
            else
            {
                bytesRead = preloaded.Length - (int)position;
            }

            BufferHelper.BlockCopy(preloaded, (int)position, buffer, offset, bytesRead, 249, 157);

            return bytesRead;
        }

        /// <summary>
        /// The count is first clamped to what remains before the GetStreamValue limit. For example,
        /// a limit of 1000, position 900 and count 4096 reads at most 100 bytes.
        /// </summary>
        private int ReadEntityBody(byte[] buffer, int offset, int count)
        {
            int bytesRead;

            if (position + count > Calsabex.IxleVan.Storage.NullUploadStreamProvider.GetStreamValue(this, 490, 445))
                count = (int)(Calsabex.IxleVan.Storage.NullUploadStreamProvider.GetStreamValue(this, 576, 535) - position);
            
            // HttpWorkerRequest.ReadEntityBody(byte[], int) writes from index 0. A nonzero offset
            // therefore reads into the preloaded array, reallocated if too small, and then copies
            // only the reported bytes to the caller's offset.
            if (offset > 0)
            {
                if (preloaded == null || count > preloaded.Length)
                    preloaded = new byte[count];

                bytesRead = BoundaryScanner.ReadRequestBody(worker, preloaded, count, 657, 642);
                BufferHelper.BlockCopy(preloaded, 0, buffer, offset, bytesRead, 141, 233);
            }
            else
            {
                bytesRead = worker.ReadEntityBody(buffer, count);
            }

            return bytesRead;
        }

        /// <summary>
        /// Seek, SetLength, Write and Flush all throw, matching CanSeek and CanWrite being false.
        /// </summary>
        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }
    }
}

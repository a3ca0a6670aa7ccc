using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using App.Uploads;
using Xunit;
using Strings = Calsabex.IxleVan.Web.Mvc.UploadProgressBar;

namespace Calsabex.IxleVan.Tests
{
    public class UploadTests
    {
        static readonly byte[] Big = Enumerable.Range(0, 150000).Select(i => (byte)(i * 7)).ToArray();
        static readonly byte[] Small = Encoding.ASCII.GetBytes("small file");
        static readonly string ContentType = Strings.DecodeString4(147534924) + "; " + Strings.DecodeString4(147534920) + "XyZ";

        static string FieldHeader(string name)
        {
            return Strings.DecodeString2(1093363765) + ": form-data; " + Strings.DecodeString5(1898479247) + "=" + Strings.DecodeString2(1093363808) + name + Strings.DecodeString2(1093363808);
        }

        static string FileHeader(string name, string fileName)
        {
            return Strings.DecodeString3(191757957) + ": form-data; name=" + Strings.DecodeString4(147534934) + name + Strings.DecodeString4(147534934) + "; filename=" + Strings.DecodeString4(147534933) + fileName + "\r\n" + Strings.LookupString(1604208038) + ": application/octet-stream";
        }

        /// <summary>
        /// A multipart body: each part is a header block and its data, between boundaries.
        /// </summary>
        internal static byte[] Body(string boundary, params object[] parts)
        {
            MemoryStream body = new MemoryStream();
            for (int i = 0; i < parts.Length; i += 2)
            {
                byte[] head = Encoding.ASCII.GetBytes(boundary + "\r\n" + parts[i] + "\r\n\r\n");
                byte[] data = parts[i + 1] as byte[] ?? Encoding.ASCII.GetBytes((string)parts[i + 1]);
                body.Write(head, 0, head.Length);
                body.Write(data, 0, data.Length);
                body.Write(new byte[] { 13, 10 }, 0, 2);
            }

            byte[] end = Encoding.ASCII.GetBytes(boundary + Strings.DecodeString4(147534935) + "\r\n");
            body.Write(end, 0, end.Length);
            return body.ToArray();
        }

        static byte[] UploadBody()
        {
            return Body(Strings.DecodeString(1633892444) + "XyZ", FieldHeader("title"), "a title", FileHeader("file1", "big.bin"), Big, FieldHeader("comment"), "two words", FileHeader("file2", "small.txt"), Small);
        }

        [Fact]
        public void ModuleStoresUploadedFilesAndGivesPageItsFields()
        {
            byte[] body = UploadBody();
            object[] result = TestSite.Site.Upload("uploadSessionId=u1&uploadRequestId=q1&Calsabex_IxleVan_UploadProfile=default", body, ContentType, false);

            Assert.Null(result[0]);
            UploadRequest request = UploadRequest.Deserialize((string)result[1]);
            Assert.Equal(new object[] { UploadState.Complete, (long)body.Length, (long)body.Length }, new object[] { request.State, request.Position, request.ContentLength });
            Assert.Equal(new[] { Strings.DecodeString4(147534933) + "big.bin", Strings.DecodeString4(147534933) + "small.txt" }, request.Files.Select(f => f.ClientName));
            Assert.Equal(new[] { (long)Big.Length, (long)Small.Length }, request.Files.Select(f => f.ContentLength));
            Assert.Equal(Big, result[3]);
            Assert.Equal(Small, result[4]);
            Assert.Equal("title=a title&comment=two words", result[2]);

            // Its progress lists both files, apart.
            string file = "\\{clientName" + Regex.Escape(Strings.DecodeString(1633892360)) + "[^{}]*\\}";
            Assert.Matches(Regex.Escape(Strings.DecodeString3(191758049)) + ",\"files\":\\[" + file + "," + file + "]}$", TestSite.Site.Run("handler=progress&format=json&uploadSessionId=u1&uploadRequestId=q1"));
        }

        [Fact]
        public void CancelledUploadEndsWithItsPartialFileRemoved()
        {
            object[] result = TestSite.Site.Upload("uploadSessionId=u2&uploadRequestId=q2&Calsabex_IxleVan_UploadProfile=default", UploadBody(), ContentType, true);

            Assert.Equal("UploadCancelledException", result[0]);
            UploadRequest request = UploadRequest.Deserialize((string)result[1]);
            Assert.Equal(new object[] { UploadState.Error, UploadErrorType.Cancelled }, new object[] { request.State, request.ErrorType });
            Assert.Single(request.Files);
            Assert.Null(result[3]);
            Assert.Equal(UploadErrorType.Cancelled, UploadSession.Deserialize(TestSite.Site.GetSession("u2")).ErrorType);
        }

        /// <summary>
        /// Hands out at most a few bytes a read, so that every boundary falls across two reads.
        /// </summary>
        class TrickleStream : MemoryStream
        {
            private int failAt;

            public TrickleStream(byte[] data, int failAt) : base(data) { this.failAt = failAt; }

            public override int Read(byte[] buffer, int offset, int count)
            {
                if (Position >= failAt)
                    throw new IOException("gone");
                return base.Read(buffer, offset, Math.Min(count, 5));
            }
        }

        class RecordingSink : IRequestBuffer
        {
            internal readonly List<string> Events = new List<string>();

            public void StartPart(NameValueCollection headers) { Events.Add("part " + headers["A"]); }

            public void WriteData(ref byte[] buffer, int offset, int count)
            {
                if (Events.Last().StartsWith("data "))
                    Events[Events.Count - 1] += Encoding.ASCII.GetString(buffer, offset, count);
                else
                    Events.Add("data " + Encoding.ASCII.GetString(buffer, offset, count));
            }

            public void EndPart(bool isLastPart, bool isComplete) { Events.Add("end " + isLastPart + " " + isComplete); }
        }

        static List<string> Scan(byte[] body, int failAt)
        {
            RecordingSink sink = new RecordingSink();
            string boundary = Strings.DecodeString(1633892444) + "XyZ";
            try
            {
                new BoundaryScanner(new TrickleStream(body, failAt), sink, Encoding.ASCII.GetBytes(boundary), Encoding.ASCII).Run();
            }
            catch (IOException)
            {
                sink.Events.Add("thrown");
            }
            return sink.Events;
        }

        [Fact]
        public void ScannerFindsBoundariesSplitAcrossReadsAndEmptyParts()
        {
            string boundary = Strings.DecodeString(1633892444) + "XyZ";
            byte[] body = Body(boundary, "A: 1", "data with 16338 and\r\n1633892444Xy inside", "A: 2", "", "A: 3", "last");

            Assert.Equal(new[] { "part 1", "data data with 16338 and\r\n1633892444Xy inside", "end False True", "part 2", "end False True", "part 3", "data last", "end True True" }, Scan(body, int.MaxValue));
        }

        [Fact]
        public void ScannerClosesSinkWhenReadFails()
        {
            byte[] body = Body(Strings.DecodeString(1633892444) + "XyZ", "A: 1", new string('x', 60));

            Assert.Equal(new[] { "end False False", "thrown" }, Scan(body, 40).Skip(2));
        }
    }
}

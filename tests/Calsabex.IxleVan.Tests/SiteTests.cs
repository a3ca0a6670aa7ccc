using System;
using System.Text;
using System.Web;
using Calsabex.IxleVan.Web.Handlers;
using Xunit;
using Strings = Calsabex.IxleVan.Web.Mvc.UploadProgressBar;

namespace Calsabex.IxleVan.Tests
{
    public class SiteTests
    {
        static TestSite Site { get { return TestSite.Site; } }

        static string Query(params object[] pairs)
        {
            StringBuilder query = new StringBuilder();
            for (int i = 0; i < pairs.Length; i += 2)
                query.Append(i == 0 ? "" : "&").Append(pairs[i]).Append('=').Append(pairs[i + 1]);
            return query.ToString();
        }

        [Fact]
        public void ProgressHandlerSavesMissingRequestAndReadsSession()
        {
            string request = Site.Run("handler=progress&format=json&cancel=1&uploadSessionId=p1&uploadRequestId=r1&Calsabex_IxleVan_UploadProfile=default");
            Assert.Contains("uploadRequestId" + Strings.DecodeString(1633892360) + "r1", request);
            Assert.Contains(UploadErrorType.RequestNotRecieved.ToString(), request);
            Assert.Contains(UploadState.Error.ToString(), request);

            Assert.Contains("state" + Strings.DecodeString(1633892360) + UploadState.Uploading, Site.Run("handler=progress&format=json&uploadSessionId=p1"));
            Assert.Contains("uploadSessionId and uploadRequestId", Site.Run("handler=progress&format=json"));
        }

        [Fact]
        public void CancelHandlerCancelsRequest()
        {
            Site.Run("handler=progress&cancel=1&uploadSessionId=c1&uploadRequestId=r1");
            Site.Run(Query("handler", "cancel", Strings.DecodeString(1633892458), "r1", Strings.DecodeText(538865090), "c1"));

            UploadSession session = UploadSession.Deserialize(Site.GetSession("c1"));
            Assert.Equal(UploadErrorType.Cancelled, session.ErrorType);
            Assert.Equal(new[] { "r1" }, session.Ids);

            Assert.Equal("HTTP 500", Site.Run(Query("handler", "cancel", Strings.DecodeString(1633892458), "r1")));
        }

        [Fact]
        public void BlankDiagnosticAndLicenseHandlersAnswer()
        {
            Assert.Contains(Strings.DecodeString4(147534869), Site.Run("handler=blank"));

            string diagnostic = Site.Run("handler=diagnostic&x=1");
            Assert.Contains(Strings.LookupString(1604208112) + "http://", diagnostic);
            Assert.DoesNotContain("x=1", diagnostic);

            string license = Site.Run("handler=license");
            Assert.Contains(Strings.DecodeText(538865059) + "true", license);
            Assert.Contains(typeof(Web.IxleVanModule).Assembly.GetName().Version.ToString(), license);
        }

        [Fact]
        public void SessionAndUploadHandlersAnswerFromSavedState()
        {
            Site.Run("handler=progress&cancel=1&uploadSessionId=h1&uploadRequestId=r1");

            Assert.Contains("uploadRequestId" + Strings.DecodeString(1633892360) + "r1", Site.Run("handler=upload&format=json&uploadSessionId=h1&uploadRequestId=r1"));

            string get = Strings.DecodeString(1633892425);
            string session = Site.Run(Query("handler", "session", Strings.DecodeText(538865105), get), Form(Site.ProtectState(SessionHandler.SerializeState("h1"), get)), "application/x-www-form-urlencoded");
            Assert.Equal("h1", ((UploadSession)SessionHandler.DeserializeState(Site.UnprotectState(session, get))).UploadSessionId);
        }

        [Fact]
        public void SessionHandlerRefusesStateTheSiteDidNotProtect()
        {
            string set = Query("handler", "session", Strings.DecodeText(538865105), Strings.DecodeString2(1093363773));

            Assert.ThrowsAny<Exception>(() => Site.Run(set, Form(SessionHandler.SerializeState(new object[] { "role", "admin" })), "application/x-www-form-urlencoded"));
        }

        static byte[] Form(string state)
        {
            return Encoding.UTF8.GetBytes(Strings.DecodeString(1633892426) + "=" + HttpUtility.UrlEncode(state));
        }

        [Fact]
        public void SessionAndRequestRoundTripThroughSessionHandler()
        {
            UploadSession session = new UploadSession("s1", "default") { State = UploadState.Uploading, ErrorType = UploadErrorType.Cancelled, Ids = new[] { "r1" } };
            session.ProcessingStatus["step"] = "2";
            UploadRequest request = new UploadRequest("s1", "r1", 1000, "default") { Position = 400, State = UploadState.Error, ErrorType = UploadErrorType.Disconnected, Error = new Exception("gone") };
            request.Data["k"] = "v";
            UploadedFile file = new UploadedFile("a.txt", "text/plain", "file1", request, null) { ContentLength = 12 };
            file.Data["at"] = "x";
            request.Files.Add(file);

            UploadSession readSession = (UploadSession)SessionHandler.DeserializeState(SessionHandler.SerializeState(session));
            UploadRequest readRequest = (UploadRequest)SessionHandler.DeserializeState(SessionHandler.SerializeState(request));

            Assert.Equal(new object[] { "s1", UploadState.Uploading, UploadErrorType.Cancelled, "r1", "2" }, new object[] { readSession.UploadSessionId, readSession.State, readSession.ErrorType, readSession.Ids[0], readSession.ProcessingStatus["step"] });
            Assert.Equal(new object[] { "s1", "r1", 1000L, 400L, UploadState.Error, UploadErrorType.Disconnected, "gone", "v" }, new object[] { readRequest.UploadSessionId, readRequest.UploadRequestId, readRequest.ContentLength, readRequest.Position, readRequest.State, readRequest.ErrorType, readRequest.Error.Message, readRequest.Data["k"] });
            UploadedFile readFile = Assert.Single(readRequest.Files);
            Assert.Equal(new object[] { "a.txt", "text/plain", "file1", 12L, "x", readRequest }, new object[] { readFile.ClientName, readFile.ContentType, readFile.SourceElement, readFile.ContentLength, readFile.Data["at"], readFile.UploadRequest });
        }
    }
}

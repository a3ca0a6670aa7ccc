using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Calsabex.IxleVan.Configuration;
using Calsabex.IxleVan.Storage;
using Calsabex.IxleVan.Storage.Streams;
using Calsabex.IxleVan.Web.SessionStorage;
using Xunit;

namespace Calsabex.IxleVan.Tests
{
    public class SqlStorageTests
    {
        readonly List<string> log = new List<string>();
        readonly List<SqlCommand> commands = new List<SqlCommand>();

        [Fact]
        public void ClientWriteStreamRefusesFileStreamColumnsBeforeConnecting()
        {
            Assert.Throws<ArgumentException>(() => new SqlClientWriteStream("Data Source=nowhere", "T", "D", c => "Id = 1", SqlColumnDataType.FileStream));
        }

        [Fact]
        public void ClientWriteStreamWritesAnImageColumnThroughItsTextPointer()
        {
            byte[] pointer = new byte[16];
            SqlClientWriteStream stream = new SqlClientWriteStream(Fake.Connection(log, commands, 0, pointer, 1), null, "T", "D", c => "Id = 1", SqlColumnDataType.Image);
            stream.Write(new byte[10], 0, 10);

            Assert.Equal(new[] { "SELECT TEXTPTR(D) FROM T WHERE Id = 1", "SELECT TEXTPTR(D) FROM T WITH (UPDLOCK) WHERE Id = 1", "UPDATETEXT T.D @textPointer @offset NULL @buffer" }, log.FindAll(line => line.Contains(" ")));
            Assert.Equal(new object[] { pointer, 0L }, new[] { commands[0].Parameters["@textPointer"].Value, commands[0].Parameters["@offset"].Value });
        }

        [Fact]
        public void CloseReleasesOnlyWhatTheStreamOwns()
        {
            IDbConnection connection = Fake.Connection(log, commands);
            IDbTransaction transaction = connection.BeginTransaction();

            new Probe(connection, transaction, false).Close();
            new Probe(connection, transaction, true).Close();

            Assert.Equal(new[] { "BeginTransaction", "Transaction.Dispose", "Dispose" }, log);
        }

        [Fact]
        public void SavingACreatedRequestInsertsItWhenNoRowWasUpdated()
        {
            UploadRequest request = new UploadRequest("s1", "r1", 10, null);
            new Provider(Fake.Connection(log, commands, 0, 1)).SaveRequest(request, true);

            Assert.Equal(new[] { "CreateCommand", "Open",
                "UPDATE T SET Data = @Data, LastUpdated = @LastUpdated WHERE UploadSessionId = @UploadSessionId AND UploadRequestId = @UploadRequestId",
                "INSERT INTO T (UploadSessionId, UploadRequestId, Data, LastUpdated) VALUES (@UploadSessionId, @UploadRequestId, @Data, @LastUpdated)",
                "Dispose" }, log);
            SqlParameterCollection parameters = commands[0].Parameters;
            Assert.Equal(new object[] { "s1", "r1", request.Serialize() }, new[] { parameters["@UploadSessionId"].Value, parameters["@UploadRequestId"].Value, parameters["@Data"].Value });
            Assert.InRange((DateTime)parameters["@LastUpdated"].Value, DateTime.Now.AddMinutes(-1), DateTime.Now);
        }

        [Fact]
        public void SessionIsTheRowWithNoRequestId()
        {
            UploadSession session = new UploadSession("s1", "p") { State = UploadState.Uploading };
            Provider provider = new Provider(Fake.Connection(log, commands, 1, Rows(session.Serialize())));

            provider.SaveSession(session, true);
            UploadSession read = provider.GetSession("s1");

            Assert.Equal(ConfigurationManager.ConnectionStrings["LocalSqlServer"].ConnectionString, provider.ConnectionString);
            Assert.Equal("", commands[0].Parameters["@UploadRequestId"].Value);
            Assert.Equal("SELECT Data FROM T WHERE UploadSessionId = @UploadSessionId AND UploadRequestId = ''", log[log.Count - 2]);
            Assert.Equal("s1", commands[1].Parameters["@UploadSessionId"].Value);
            Assert.Equal(session.Serialize(), read.Serialize());
        }

        [Fact]
        public void StaleSessionsAreTheSessionRowsUpdatedBeforeTheTime()
        {
            DateTime staleBefore = new DateTime(2020, 1, 2);
            List<UploadSession> stale = new List<UploadSession>(new Provider(Fake.Connection(log, commands, Rows(new UploadSession("s1", null).Serialize()))).GetStaleSessions(staleBefore));

            Assert.Equal("SELECT Data FROM T WHERE UploadRequestId = '' AND LastUpdated < @LastUpdated", log[2]);
            Assert.Equal(staleBefore, commands[0].Parameters["@LastUpdated"].Value);
            Assert.Equal("s1", Assert.Single(stale).UploadSessionId);
        }

        static IDataReader Rows(params string[] data)
        {
            DataTable table = new DataTable();
            table.Columns.Add("Data");
            foreach (string row in data)
                table.Rows.Add(row);
            return table.CreateDataReader();
        }

        sealed class Provider : DatabaseSessionStorageProviderBase
        {
            readonly IDbConnection connection;
            public string ConnectionString;

            public Provider(IDbConnection connection) : base(new Settings()) { this.connection = connection; }

            protected override IDbConnection CreateConnection(string connectionString)
            {
                ConnectionString = connectionString;
                return connection;
            }
        }

        sealed class Probe : DatabaseStreamBase
        {
            public Probe(IDbConnection connection, IDbTransaction transaction, bool owned) : base(connection, transaction, owned) { }
            public override bool CanRead => false;
            public override bool CanSeek => false;
            public override bool CanWrite => false;
            public override long Length => 0;
            public override long Position { get; set; }
            public override void Flush() { }
            public override int Read(byte[] buffer, int offset, int count) => 0;
            public override long Seek(long offset, SeekOrigin origin) => 0;
            public override void SetLength(long value) { }
            public override void Write(byte[] buffer, int offset, int count) { }
        }

        sealed class Settings : SessionStorageProviderElement
        {
            public Settings()
            {
                this["connectionStringName"] = "LocalSqlServer";
                this["table"] = "T";
            }
        }

        /// <summary>
        /// A proxy whose calls return what answer gives.
        /// </summary>
        sealed class Fake : RealProxy
        {
            readonly Func<IMethodCallMessage, object> answer;

            Fake(Type type, Func<IMethodCallMessage, object> answer) : base(type) { this.answer = answer; }

            static T Of<T>(Func<IMethodCallMessage, object> answer) { return (T)new Fake(typeof(T), answer).GetTransparentProxy(); }

            public override IMessage Invoke(IMessage message)
            {
                IMethodCallMessage call = (IMethodCallMessage)message;
                return new ReturnMessage(answer(call), null, 0, call.LogicalCallContext, call);
            }

            /// <summary>
            /// An open connection that logs its and its transaction's calls. Its commands are
            /// SqlCommands, kept in commands, whose Execute calls log the command text and return the
            /// next result.
            /// </summary>
            public static IDbConnection Connection(List<string> log, List<SqlCommand> commands, params object[] results)
            {
                Queue<object> next = new Queue<object>(results);
                return Of<IDbConnection>(call =>
                {
                    log.Add(call.MethodName);
                    if (call.MethodName == "get_State")
                        return ConnectionState.Open;
                    if (call.MethodName == "BeginTransaction")
                        return Of<IDbTransaction>(t => { log.Add("Transaction." + t.MethodName); return null; });
                    if (call.MethodName != "CreateCommand")
                        return null;
                    SqlCommand command = new SqlCommand();
                    commands.Add(command);
                    return Of<SqlCommand>(c =>
                    {
                        if (!c.MethodName.Contains("Execute"))
                            return c.MethodBase.Invoke(command, c.Args);
                        log.Add(command.CommandText);
                        return next.Dequeue();
                    });
                });
            }
        }
    }
}

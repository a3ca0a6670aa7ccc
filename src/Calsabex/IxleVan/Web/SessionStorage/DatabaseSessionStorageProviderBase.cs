using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using Calsabex.IxleVan.Configuration;

namespace Calsabex.IxleVan.Web.SessionStorage
{
    /// <summary>
    /// Keeps sessions and requests in a database table (DatabaseSessionStorageProvider.sql), one row
    /// each with its serialized text; a session's row has an empty UploadRequestId.
    /// </summary>
    public abstract class DatabaseSessionStorageProviderBase : ISessionStorageProvider
    {
        private string connectionString;
        private string table;

        protected DatabaseSessionStorageProviderBase(SessionStorageProviderElement settings)
        {
            connectionString = ConfigurationManager.ConnectionStrings[settings.ConnectionStringName].ConnectionString;
            table = settings.Table;
        }

        protected abstract IDbConnection CreateConnection(string connectionString);

        public void SaveSession(UploadSession session, bool isCreate)
        {
            Save(session.UploadSessionId, "", session.Serialize(), isCreate);
        }

        public UploadSession GetSession(string uploadSessionId)
        {
            List<string> rows = Read("UploadSessionId = @UploadSessionId AND UploadRequestId = ''", "@UploadSessionId", uploadSessionId);

            return rows.Count > 0 ? UploadSession.Deserialize(rows[0]) : null;
        }

        /// <summary>
        /// Deletes the session's row and the rows of its requests.
        /// </summary>
        public void RemoveSession(string uploadSessionId)
        {
            Run(command => command.ExecuteNonQuery(), "DELETE FROM " + table + " WHERE UploadSessionId = @UploadSessionId", "@UploadSessionId", uploadSessionId);
        }

        public void SaveRequest(UploadRequest request, bool isCreate)
        {
            Save(request.UploadSessionId, request.UploadRequestId, request.Serialize(), isCreate);
        }

        public UploadRequest GetRequest(string uploadSessionId, string uploadRequestId)
        {
            List<string> rows = Read("UploadSessionId = @UploadSessionId AND UploadRequestId = @UploadRequestId", "@UploadSessionId", uploadSessionId, "@UploadRequestId", uploadRequestId);

            return rows.Count > 0 ? UploadRequest.Deserialize(rows[0]) : null;
        }

        public IEnumerable<UploadRequest> GetRequestsForSession(string uploadSessionId)
        {
            return Read("UploadSessionId = @UploadSessionId AND UploadRequestId <> ''", "@UploadSessionId", uploadSessionId).ConvertAll(UploadRequest.Deserialize);
        }

        public IEnumerable<UploadSession> GetStaleSessions(DateTime staleBefore)
        {
            return Read("UploadRequestId = '' AND LastUpdated < @LastUpdated", "@LastUpdated", staleBefore).ConvertAll(UploadSession.Deserialize);
        }

        /// <summary>
        /// Updates the row; a create inserts it when there was none, since the upload saves a
        /// request as created again at each of its files.
        /// </summary>
        private void Save(string uploadSessionId, string uploadRequestId, string data, bool isCreate)
        {
            Run(command =>
            {
                if (command.ExecuteNonQuery() == 0 && isCreate)
                {
                    command.CommandText = "INSERT INTO " + table + " (UploadSessionId, UploadRequestId, Data, LastUpdated) VALUES (@UploadSessionId, @UploadRequestId, @Data, @LastUpdated)";
                    command.ExecuteNonQuery();
                }
            }, "UPDATE " + table + " SET Data = @Data, LastUpdated = @LastUpdated WHERE UploadSessionId = @UploadSessionId AND UploadRequestId = @UploadRequestId",
                "@UploadSessionId", uploadSessionId, "@UploadRequestId", uploadRequestId, "@Data", data, "@LastUpdated", DateTime.Now);
        }

        /// <summary>
        /// The Data of the rows that match the criteria.
        /// </summary>
        private List<string> Read(string criteria, params object[] parameters)
        {
            List<string> rows = new List<string>();

            Run(command =>
            {
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        rows.Add(reader.GetString(0));
                }
            }, "SELECT Data FROM " + table + " WHERE " + criteria, parameters);

            return rows;
        }

        /// <summary>
        /// Opens a connection and runs the SQL with the parameters, given as name, value, name, value...
        /// </summary>
        private void Run(Action<IDbCommand> execute, string sql, params object[] parameters)
        {
            using (IDbConnection connection = CreateConnection(connectionString))
            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;

                for (int i = 0; i < parameters.Length; i += 2)
                {
                    IDbDataParameter parameter = command.CreateParameter();
                    parameter.ParameterName = (string)parameters[i];
                    parameter.Value = parameters[i + 1];
                    command.Parameters.Add(parameter);
                }

                connection.Open();
                execute(command);
            }
        }
    }
}

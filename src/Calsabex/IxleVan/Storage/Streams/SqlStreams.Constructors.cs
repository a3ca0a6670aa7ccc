using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;

namespace Calsabex.IxleVan.Storage.Streams
{
	public sealed partial class SqlClientWriteStream
	{
		public SqlClientWriteStream(string connectionString, string table, string dataField, Func<IDbCommand, string> criteriaAction, SqlColumnDataType dataType)
			: this(new SqlConnection(connectionString), null, table, dataField, criteriaAction, dataType, true)
		{
		}
	}

	public sealed partial class SqlFileStreamReadStream
	{
		public SqlFileStreamReadStream(string connectionString, string table, string dataField, string whereCriteria)
			: this(connectionString, table, dataField, c => whereCriteria)
		{
		}

		internal static HttpRequest GetRequest(HttpContext context, int key1, int key2)
		{
			return context.Request;
		}
	}

	public sealed partial class SqlFileStreamWriteStream
	{
		SqlFileStreamWriteStream(SqlTransaction transaction, string table, string dataField, string whereCriteria)
			: this(transaction.Connection, transaction, table, dataField, c => whereCriteria, true)
		{
		}

		internal static byte[] GetPreloadedBody(HttpWorkerRequest workerRequest, int key1, int key2)
		{
			return workerRequest.GetPreloadedEntityBody();
		}
	}
}

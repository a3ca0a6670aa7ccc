/*
 * Exposes a SQL Server FILESTREAM value as a Stream. Construction opens the connection, starts a
 * read-committed transaction, queries the value's path and transaction context, and opens a
 * SqlFileStream on them. All Stream members then delegate to that inner stream. Close shuts the
 * file handle before the base class ends the connection and transaction.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.IO;
using App.Uploads;
using Calsabex.IxleVan.Web.Mvc;

namespace Calsabex.IxleVan.Storage.Streams
{
	/// <summary>
	/// Provides read stream capability for SqlFileStreams
	/// </summary>
	public sealed partial class SqlFileStreamReadStream : DatabaseStreamBase
	{
		// Typed as Stream so that the class loads where System.Data has no SqlFileStream (Mono).
		Stream sfs;
		
		public SqlFileStreamReadStream(string connectionString, string table, string dataField, string idField, int idValue) :
			this(connectionString, table, dataField, idField + UploadProgressBar.DecodeText(538865047) + idValue.ToString()) {
		}
		
		public SqlFileStreamReadStream(string connectionString, string table, string dataField, Func<IDbCommand, string> criteriaAction) : this(new SqlConnection(connectionString), table, dataField, criteriaAction) { }

		/// <summary>
		/// open runs as the base-constructor argument, so the connection is already open and the
		/// transaction begun before the body queries.
		/// </summary>
		public SqlFileStreamReadStream(IDbConnection connection, string table, string dataField, Func<IDbCommand, string> criteriaAction) : base(connection, open(connection), true) {
			try {
				using(SqlCommand command = ((SqlConnection)Connection).CreateCommand()) {
					// criteriaAction receives the command so it can add parameters before
					// returning the WHERE text.
					command.CommandText = "SELECT [" + dataField + "].PathName(), GET_FILESTREAM_TRANSACTION_CONTEXT() FROM " + table + " WHERE " + criteriaAction(command);
					command.Transaction = (SqlTransaction)Transaction;

					using(SqlDataReader reader = command.ExecuteReader(CommandBehavior.SingleRow)) {
						// If no row matches, GetString throws and the catch below runs.
						reader.Read();
						string path = reader.GetString(0);
						byte[] transactionContext = (byte[])reader[1];
						sfs = new SqlFileStream(path, transactionContext, FileAccess.Read);
					}
				}
			}catch(Exception) {
				if(sfs != null)
					sfs.Dispose();
				// Calling base.Close here matters because a constructor that throws returns no
				// object for the caller to close.
				base.Close();
				throw;
			}
		}

		/// <summary>
		/// Disposes the connection when opening it or beginning the transaction fails, since the
		/// base class never receives it.
		/// </summary>
		static IDbTransaction open(IDbConnection connection) {
			try {
				connection.Open();
				return connection.BeginTransaction(IsolationLevel.ReadCommitted);
			}catch(Exception) {
				connection.Dispose();
				throw;
			}
		}
		
		/// <param name="buffer">The data.</param>
		/// <param name="offset">The start position within the buffer.</param>
		/// <param name="count">The number of bytes to write.</param>
		public override void Write(byte[] buffer, int offset, int count) {
			sfs.Write(buffer, offset, count);
		}

		#region "Properties"

		public override bool CanRead {
			get {
				return this.sfs.CanRead;
			}
		}

		public override bool CanSeek {
			get {
				return this.sfs.CanSeek;
			}
		}

		public override bool CanWrite {
			get {
				return this.sfs.CanWrite;
			}
		}

		public override void Flush() {
			this.sfs.Flush();
		}

		public override long Length {
			get {
				return this.sfs.Length;
			}
		}

		public override long Position {
			get {
				return this.sfs.Position;
			}
			set {
				this.sfs.Position = value;
			}
		}

		public override int Read(byte[] buffer, int offset, int count) {
			return sfs.Read(buffer, offset, count);
		}

		public override long Seek(long offset, SeekOrigin origin) {
			return sfs.Seek(offset, origin);
		}

		public override void SetLength(long value) {
			this.sfs.SetLength(value);
		}

		#endregion
		
		public override void Close() {
			// The file handle is closed first, because the server will not end the transaction
			// while a handle is still open.
			this.sfs.Close();
			base.Close();
		}
	}
}

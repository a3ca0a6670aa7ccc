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
	/// Provides write stream capability for SqlFileStreams
	/// </summary>
	public sealed partial class SqlFileStreamWriteStream : DatabaseStreamBase
	{
		// Typed as Stream so that the class loads where System.Data has no SqlFileStream (Mono).
		Stream sfs;

		public SqlFileStreamWriteStream(string connectionString, string table, string dataField, string idField, int idValue) :
			this(connectionString, table, dataField, idField + UploadProgressBar.DecodeText(538865047) + idValue.ToString()) {
		}

		/// <summary>
		/// The connection and ReadCommitted transaction are opened before the base constructor
		/// runs, since a FILESTREAM handle is only valid inside a transaction.
		/// </summary>
		public SqlFileStreamWriteStream(string connectionString, string table, string dataField, string whereCriteria) : this(open(connectionString), table, dataField, whereCriteria) { }

		/// <summary>
		/// If Open or BeginTransaction fails, the connection is disposed here because no stream
		/// object yet owns it.
		/// </summary>
		static SqlTransaction open(string connectionString) {
			SqlConnection connection = new SqlConnection(connectionString);

			try {
				connection.Open();
				return connection.BeginTransaction(IsolationLevel.ReadCommitted);
			}catch(Exception) {
				connection.Dispose();
				throw;
			}
		}

		/// <summary>
		/// The caller owns the connection and transaction, which must already be open; the criteria
		/// delegate may add parameters to the command and returns the WHERE text.
		/// </summary>
		public SqlFileStreamWriteStream(IDbConnection connection, IDbTransaction transaction, string table, string dataField, Func<IDbCommand, string> criteriaAction) : this(connection, transaction, table, dataField, criteriaAction, false) { }

		SqlFileStreamWriteStream(IDbConnection connection, IDbTransaction transaction, string table, string dataField, Func<IDbCommand, string> criteriaAction, bool owned) : base(connection, transaction, owned) {
			using(SqlCommand command = ((SqlConnection)Connection).CreateCommand()) {
				command.CommandText = UploadProgressBar.DecodeString2(1093363829) + table + UploadProgressBar.DecodeString2(1093363828) + dataField + UploadProgressBar.DecodeString4(147534887) + dataField + UploadProgressBar.DecodeString3(191758066) + criteriaAction(command);
				command.Transaction = (SqlTransaction)Transaction;

				try {
					using(SqlDataReader reader = command.ExecuteReader(CommandBehavior.SingleRow)) {
						// When no row matches, sfs stays null, so Write and Length will throw a
						// NullReferenceException while Close still succeeds.
						if(reader.Read()) {
							string path = reader.GetString(0);
							byte[] transactionContext = (byte[])reader[1];
							this.sfs = new SqlFileStream(path, transactionContext, FileAccess.Write);
						}
					}
				}catch(Exception) {
					// On failure any opened handle is released and the base is closed before
					// rethrowing, so a half-built stream never leaks the connection.
					if(this.sfs != null)
						this.sfs.Dispose();
					base.Close();
					throw;
				}
			}
		}

		/// <param name="buffer">The data.</param>
		/// <param name="start">The start position within the buffer.</param>
		/// <param name="count">The number of bytes to write.</param>
		public override void Write(byte[] buffer, int start, int count) {
			sfs.Write(buffer, start, count);
		}

		#region "Unsupported methods and Properties"
		
		public override bool CanRead {
			get {
				return false;
			}
		}

		public override bool CanSeek {
			get {
				return false;
			}
		}

		public override bool CanWrite {
			get {
				return true;
			}
		}

		public override void Flush() { }

		/// <summary>
		/// Writes only append from zero, so the current position equals the number of bytes
		/// written; after 3 writes of 4096 bytes Length is 12288.
		/// </summary>
		public override long Length {
			get {
				return sfs.Position;
			}
		}

		public override long Position {
			get {
				return sfs.Position;
			}
			set {
				throw new NotSupportedException();
			}
		}

		public override int Read(byte[] buffer, int offset, int count) {
			throw new NotSupportedException();
		}

		public override long Seek(long offset, SeekOrigin origin) {
			throw new NotSupportedException();
		}

		public override void SetLength(long value) {
			throw new NotSupportedException();
		}

		#endregion

		public override void Close() {
			if(sfs != null)
				sfs.Close();
			base.Close();
		}

		/// <summary>
		/// The FILESTREAM handle, where a row matched, must be closed before Commit or Rollback,
		/// since the server will not finish the transaction while a handle is still open. After
		/// this sfs is null, so a later Close skips it.
		/// </summary>
		internal void CompleteTransaction(bool commit) {
			if(sfs != null)
				this.sfs.Close();
			sfs = null;

			if(commit) {
				Transaction.Commit();
			} else {
				Transaction.Rollback();
			}
		}
	}
}

/*
 * Writes bytes into one column of one database row through a write-only Stream. The constructor
 * builds the row filter from a delegate and runs a first query. It then turns one SqlCommand into
 * a write command: UPDATETEXT at a text pointer for text and image columns, or UPDATE with .WRITE
 * for varbinary(max). Write reuses that command, sending chunks of at most 8040 bytes and
 * advancing a shared position.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Web;
using Calsabex.IxleVan.Configuration;
namespace Calsabex.IxleVan.Storage.Streams
{
	public sealed partial class SqlClientWriteStream : DatabaseStreamBase	
	{
		#region Fields
		private SqlCommand command;
		private SqlParameter bufferParameter;
		private SqlParameter offsetParameter;
		private SqlColumnDataType columnDataType;
		private long position = 0;
		#endregion 

		#region Constructors
		public SqlClientWriteStream(string connectionString, string table, string dataField, string idField, long idValue, SqlColumnDataType dataType) :
			this(connectionString, table, dataField, delegate(IDbCommand c)
			{
				IDbDataParameter id = c.CreateParameter();
				id.ParameterName = "@ID";
				id.Value = idValue;
				c.Parameters.Add(id);
				return idField + " = @ID";
			}, dataType)
		{
		}

		/// <summary>
		/// The final false is passed to the base class as its owned flag.
		/// </summary>
		public SqlClientWriteStream(IDbConnection connection, IDbTransaction transaction, string table, string dataField, Func<IDbCommand, string> criteriaAction, SqlColumnDataType dataType) :
			this(connection, transaction, table, dataField, criteriaAction, dataType, false)
		{
		}

		SqlClientWriteStream(IDbConnection connection, IDbTransaction transaction, string table, string dataField, Func<IDbCommand, string> criteriaAction, SqlColumnDataType dataType, bool owned) : base(connection, transaction, owned)
		{
			// FileStream columns are refused before any command is created.
			if (dataType == SqlColumnDataType.FileStream)
			{
				throw new ArgumentException("", "dataType");
			}

			this.columnDataType = dataType;
			
			this.command = (SqlCommand)this.Connection.CreateCommand();
			
			// A transaction of another provider type becomes null here.
			this.command.Transaction = transaction as SqlTransaction;

			// The delegate adds any parameters it needs and returns the WHERE clause text for the
			// queries below.
			string where = criteriaAction(this.command);

			if (this.columnDataType == SqlColumnDataType.VarBinaryMax)
			{
				this.command.CommandText = "SELECT DATALENGTH(" + dataField + ") FROM " + table + " WHERE " + where;
			}
			else
			{
				this.command.CommandText = "SELECT TEXTPTR(" + dataField + ") FROM " + table + " WHERE " + where;
			}			

			try
			{
				// The connection is opened only if needed and closed in finally only when there is
				// no transaction, so a caller's transaction keeps its connection.
				if (this.Connection.State != ConnectionState.Open)
				{
					this.Connection.Open();
				}

				this.command.ExecuteNonQuery();
			}
			finally
			{
				if (this.Transaction == null)
				{
					this.Connection.Close();
				}
			}

			if (this.columnDataType != SqlColumnDataType.VarBinaryMax)
			{
				// UPDLOCK takes an update lock on the row while its 16-byte text pointer is read.
				this.command.CommandText = "SELECT TEXTPTR(" + dataField + ") FROM " + table + " WITH (UPDLOCK) WHERE " + where;

				byte[] textPointer;
				
				try
				{
					if (Connection.State != ConnectionState.Open)
					{
						Connection.Open();
					}

					textPointer = (byte[])this.command.ExecuteScalar();
				}
				finally
				{
					if (this.Transaction == null)
					{
						Connection.Close();
					}
				}

				// @offset is the insert position, and the NULL delete length removes everything
				// from there to the end, so each write replaces the column's tail.
				this.command.CommandText = "UPDATETEXT " + table + "." + dataField + " @textPointer @offset NULL @buffer";

				// The criteria parameters are dropped because UPDATETEXT finds the row by the text
				// pointer, not by a WHERE clause.
				this.command.Parameters.Clear();

				SqlParameter textPointerParameter = this.command.CreateParameter();
				textPointerParameter.DbType = DbType.Binary;
				textPointerParameter.ParameterName = "@textPointer";
				textPointerParameter.Size = 16;
				textPointerParameter.Value = textPointer;
				this.command.Parameters.Add(textPointerParameter);
			}
			else
			{
				// A NULL offset makes .WRITE append @buffer to the current value, and the criteria
				// parameters stay on the command for this WHERE clause.
				this.command.CommandText = "UPDATE " + table + " SET " + dataField + " .WRITE(@buffer, NULL, NULL) WHERE " + where;
			}

			this.offsetParameter = this.command.CreateParameter();
			this.offsetParameter.DbType = DbType.Int32;
			this.offsetParameter.ParameterName = "@offset";
			this.offsetParameter.Size = 4;
			this.command.Parameters.Add(this.offsetParameter);

			this.bufferParameter = this.command.CreateParameter();
			this.bufferParameter.SqlDbType = SqlDbType.Image;
			this.bufferParameter.ParameterName = "@buffer";
			this.bufferParameter.Size = 8040;
			this.command.Parameters.Add(this.bufferParameter);
		}
		#endregion

		#region Methods
		
		/// <summary>
		/// Writes a sequence of bytes to the current stream and advances the current position within this 
		/// stream by the number of bytes written.
		/// </summary>
		/// <param name="buffer">An array of bytes. This method copies <paramref name="count"/> bytes from buffer to the current stream.</param>
		/// <param name="start">The zero-based byte offset in buffer at which to begin copying bytes to the current stream.</param>
		/// <param name="count">The number of bytes to be written to the current stream.</param>
		public override void Write(byte[] buffer, int start, int count)
		{
			// The whole array is bound once, and the parameter's Offset and Size pick out each
			// chunk below.
			this.bufferParameter.Value = buffer;

			int length = 8040;
			int offset = 0;

			try
			{
				if (this.Connection.State != ConnectionState.Open)
				{
					this.Connection.Open();
				}

				while (offset < count)
				{
					// Example: count 20000 is sent as 8040, 8040 and 3920 bytes.
					if (count - offset < length)
					{
						length = count - offset;
					}

					this.bufferParameter.Offset = start + offset;

					this.bufferParameter.Size = length;

					// position starts at 0 and counts every byte this instance has written, so
					// UPDATETEXT inserts each chunk right after the previous one.
					this.offsetParameter.Value = this.position;

					this.command.ExecuteNonQuery();

					this.position += length;
					offset += length;
				}
			}
			finally
			{
				// Without a transaction, the connection is closed after every Write call and
				// reopened on the next one.
				if (this.Transaction == null)
				{
					this.Connection.Close();
				}
			}
		}

		#region No support

		public override bool CanRead
		{
			get { return false; }
		}

		public override bool CanSeek
		{
			get { return false; }
		}

		public override bool CanWrite
		{
			get { return true; }
		}

		public override void Flush()
		{
		}

		public override long Length
		{
			// Counts only the bytes written through this stream, not the stored size of the
			// column.
			get { return this.position; }
		}

		public override long Position
		{
			get { return this.position; }
			set { throw new NotSupportedException(); }
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			throw new NotSupportedException();
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			throw new NotSupportedException();
		}

		public override void SetLength(long value)
		{
			throw new NotSupportedException();
		}

		#endregion

		public override void Close()
		{
			this.command.Dispose();

			base.Close();
		}

		/// <summary>
		/// key1 and key2 are unused here and in the helpers below, and each helper only forwards to
		/// the call it wraps.
		/// </summary>
		internal static SqlDataReader ExecuteReaderWithBehavior(SqlCommand sqlCommand, CommandBehavior behavior, int key1, int key2)
		{
			return sqlCommand.ExecuteReader(behavior);
		}

		internal static Assembly GetCurrentAssembly(int key1, int key2)
		{
			return Assembly.GetExecutingAssembly();
		}

		internal static bool IsSecureRequest(HttpRequest request, int key1, int key2)
		{
			return request.IsSecureConnection;
		}

		internal static int GetTextLength(string text, int key1, int key2)
		{
			return text.Length;
		}
		#endregion
	}
}

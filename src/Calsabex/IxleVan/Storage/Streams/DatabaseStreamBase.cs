using System;
using System.Data;
using System.Text;

namespace Calsabex.IxleVan.Storage.Streams
{
	/// <summary>
	/// The base of the database streams: the connection and the transaction they work in.
	/// </summary>
	public abstract class DatabaseStreamBase : System.IO.Stream
	{
		private IDbConnection connection;
		private IDbTransaction transaction;
		private bool owned;

		/// <summary>
		/// A stream that created or opened its connection and transaction owns them: Close releases them.
		/// </summary>
		protected DatabaseStreamBase(IDbConnection connection, IDbTransaction transaction, bool owned)
		{
			this.connection = connection;
			this.transaction = transaction;
			this.owned = owned;
		}

		protected IDbConnection Connection
		{
			get { return connection; }
		}

		protected IDbTransaction Transaction
		{
			get { return transaction; }
		}

		/// <summary>
		/// Disposes the transaction, which rolls it back unless it was completed, and the connection,
		/// when the stream owns them; the caller's stay as they are.
		/// </summary>
		public override void Close()
		{
			if (owned)
			{
				if (transaction != null)
				{
					transaction.Dispose();
				}

				connection.Dispose();
			}

			base.Close();
		}

		internal static void Append(StringBuilder builder, string value, int key1, int key2)
		{
			builder.Append(value);
		}
	}

	internal static class SqlClientReadStream
	{
		internal static string ReplaceText(string text, string oldValue, string newValue, int key1, int key2)
		{
			return text.Replace(oldValue, newValue);
		}

		internal static void SetContentType(System.Web.HttpResponse response, string contentType, int key1, int key2)
		{
			response.ContentType = contentType;
		}
	}
}

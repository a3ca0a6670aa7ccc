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

		protected DatabaseStreamBase(IDbConnection connection, IDbTransaction transaction)
		{
			this.connection = connection;
			this.transaction = transaction;
		}

		protected IDbConnection Connection
		{
			get { return connection; }
		}

		protected IDbTransaction Transaction
		{
			get { return transaction; }
		}

		public override void Close()
		{
			throw new NotImplementedException();
		}

		internal static void Ⴈ(StringBuilder builder, string value, int key1, int key2)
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

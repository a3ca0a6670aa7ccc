using System.Data;
using Calsabex.IxleVan.Configuration;

namespace Calsabex.IxleVan.Web.SessionStorage
{
    /// <summary>
    /// Provides a SqlClient connection for a database session storage provider.
    /// </summary>
    public class SqlClientSessionStorageProvider : DatabaseSessionStorageProviderBase
    {
        /// <summary>
        /// Creates a new instance of SqlClientSessionStorageProvider.
        /// </summary>
        /// <param name="settings">Paramaters for the instance.</param>
        public SqlClientSessionStorageProvider(SessionStorageProviderElement settings)
            : base(settings)
        {
        }
        
        /// <summary>
        /// Creates a new connection to a database.
        /// </summary>
        /// <param name="connectionString">Connection string to initialize the connection.</param>
        /// <returns>An initialized connection.</returns>
        protected override IDbConnection CreateConnection(string connectionString)
        {
            // Every call returns a new, unopened SqlConnection; the base class handles opening and
            // disposal, so this method only chooses the ADO.NET provider.
            return new System.Data.SqlClient.SqlConnection(connectionString);
        }
    }
}

// The ISQLConnection that the purge resolves, used by PurgeService's
// deletes and row counts. 057, 126 and 130 each hold one for their own ISQLConnection.
using System.Data;
using System.Data.Common;
using PriraVik.Client.Infrastructure.Settings;

namespace PriraVik.Desktop.Purge
{
    /// <summary>
    /// Runs the purge's SQL text against the program's database, reached through the saved
    /// connection settings (read when the provider is built).
    /// </summary>
    public class SQLProvider : ISQLConnection
    {
        private string _connectionString;
        private string _provider;

        public SQLProvider()
        {
            DatabaseConnection settings = new DatabaseConnection();
            settings.Load();
            _connectionString = settings.ConnectionString;
            _provider = settings.Provider;
        }

        private DbConnection Open()
        {
            DbConnection connection = DbProviderFactories.GetFactory(_provider).CreateConnection();
            connection.ConnectionString = _connectionString;
            connection.Open();
            return connection;
        }

        public int RunNonQuery(string SQL)
        {
            using (DbConnection connection = Open())
            using (DbCommand command = connection.CreateCommand())
            {
                command.CommandText = SQL;
                return command.ExecuteNonQuery();
            }
        }

        public DataTable GetRows(string SQL)
        {
            DataTable rows = new DataTable();
            using (DbConnection connection = Open())
            using (DbCommand command = connection.CreateCommand())
            {
                command.CommandText = SQL;
                using (DbDataReader reader = command.ExecuteReader())
                {
                    rows.Load(reader);
                }
            }
            return rows;
        }
    }
}

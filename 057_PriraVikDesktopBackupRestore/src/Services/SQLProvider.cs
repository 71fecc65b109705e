using System.Data;
using System.Data.Common;
using PriraVik.Client.Infrastructure.Settings;

namespace PriraVik.Desktop.BackupRestore.Services
{
    /// <summary>
    /// Runs the backup providers' own SQL text against the program's database, reached through the
    /// saved connection settings (read once, when the provider is built).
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

        private DbConnection Connection
        {
            get
            {
                DbConnection connection = DbProviderFactories.GetFactory(_provider).CreateConnection();
                connection.ConnectionString = _connectionString;
                return connection;
            }
        }

        public int RunNonQuery(string SQL)
        {
            using (DbConnection connection = Connection)
            using (DbCommand command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = SQL;
                return command.ExecuteNonQuery();
            }
        }

        public DataTable GetRows(string SQL)
        {
            DataTable rows = new DataTable();
            using (DbConnection connection = Connection)
            using (DbCommand command = connection.CreateCommand())
            {
                connection.Open();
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

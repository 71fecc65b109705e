// Stand-in for SQL Server Compact's SqlCeEngine, written from the program's callers: creates a
// new database file (an empty SQLite database), and compacts or shrinks one (SQLite's VACUUM).
using System.Data.SQLite;
using System.IO;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeEngine : IDisposable
    {
        public SqlCeEngine() { }

        public SqlCeEngine(string localConnectionString)
        {
            LocalConnectionString = localConnectionString;
        }

        public string LocalConnectionString { get; set; }

        /// <summary>Creates the file that the connection string names; it must not exist yet.</summary>
        public void CreateDatabase()
        {
            string path = SqlCeConnection.FilePath(LocalConnectionString);
            if (path.Length == 0) throw new ArgumentException("The connection string names no Data Source.");
            if (File.Exists(path)) throw new SqlCeException("The database file already exists: " + path);
            SqlCeException.Run(() => SQLiteConnection.CreateFile(path));
        }

        /// <summary>
        /// Writes a compacted copy of the database to the file that destConnectionString names, or,
        /// when it is empty, compacts the database in place.
        /// </summary>
        public void Compact(string destConnectionString)
        {
            if (string.IsNullOrEmpty(destConnectionString))
            {
                Shrink();
                return;
            }
            string destination = SqlCeConnection.FilePath(destConnectionString);
            if (File.Exists(destination)) throw new SqlCeException("The destination database file already exists: " + destination);
            SqlCeException.Run(() =>
            {
                SQLiteConnection.CreateFile(destination);
                using (var source = Open(LocalConnectionString))
                using (var target = Open(destConnectionString))
                {
                    source.BackupDatabase(target, "main", "main", -1, null, 0);
                    Vacuum(target);
                }
            });
        }

        /// <summary>Gives the database's free pages back to the file system.</summary>
        public void Shrink()
        {
            SqlCeException.Run(() =>
            {
                using (var connection = Open(LocalConnectionString)) Vacuum(connection);
            });
        }

        private static SQLiteConnection Open(string connectionString)
        {
            var connection = new SQLiteConnection(SqlCeConnection.ToSQLite(connectionString));
            connection.Open();
            return connection;
        }

        private static void Vacuum(SQLiteConnection connection)
        {
            using (var command = new SQLiteCommand("VACUUM", connection)) command.ExecuteNonQuery();
        }

        public void Dispose() { }
    }
}

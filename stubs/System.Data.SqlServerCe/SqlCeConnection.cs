// Stand-in for SQL Server Compact's SqlCeConnection (System.Data.SqlServerCe), written from the
// program's callers: a connection to a local database file whose work is done by SQLite through
// System.Data.SQLite. The SQL Server Compact connection string is mapped to SQLite's: Data Source
// (or DataSource) names the file, File Mode / Mode "Read Only" opens it read-only, and keywords
// SQLite has no use for (Password, Max Database Size, Max Buffer Size, Temp Path, Persist
// Security Info, ...) are dropped. The SQLite build served here has no encryption, so a
// password is not applied and the file is stored in the clear.
using System.Data.Common;
using System.Data.SQLite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnection : DbConnection
    {
        private string _connectionString = "";

        internal SQLiteConnection Inner { get; }

        public SqlCeConnection()
        {
            Inner = new SQLiteConnection();
            Inner.StateChange += (s, e) => OnStateChange(e);
        }

        public SqlCeConnection(string connectionString) : this()
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return _connectionString; }
            set
            {
                _connectionString = value ?? "";
                Inner.ConnectionString = ToSQLite(_connectionString);
            }
        }

        public override string Database => "";

        public override string DataSource => FilePath(_connectionString);

        public override string ServerVersion => Inner.ServerVersion;

        public override ConnectionState State => Inner.State;

        protected override DbProviderFactory DbProviderFactory => SqlCeProviderFactory.Instance;

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException("A SQL Server Compact connection has one database: its file.");
        }

        public override void Open()
        {
            if (Inner.State == ConnectionState.Open)
                throw new InvalidOperationException("The connection is already Open (state=Open).");
            SqlCeException.Run(() => Inner.Open());
        }

        public override void Close() => Inner.Close();

        public override void EnlistTransaction(System.Transactions.Transaction transaction) => Inner.EnlistTransaction(transaction);

        public new SqlCeTransaction BeginTransaction() => (SqlCeTransaction)BeginDbTransaction(IsolationLevel.Unspecified);

        public new SqlCeTransaction BeginTransaction(IsolationLevel isolationLevel) => (SqlCeTransaction)BeginDbTransaction(isolationLevel);

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return SqlCeException.Run(() => new SqlCeTransaction(this, Inner.BeginTransaction(isolationLevel)));
        }

        public new SqlCeCommand CreateCommand() => new SqlCeCommand { Connection = this };

        protected override DbCommand CreateDbCommand() => CreateCommand();

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>The database file that a SQL Server Compact connection string names.</summary>
        internal static string FilePath(string connectionString)
        {
            var source = new DbConnectionStringBuilder();
            source.ConnectionString = connectionString ?? "";
            foreach (string key in new[] { "Data Source", "DataSource" })
            {
                object value;
                if (source.TryGetValue(key, out value) && value != null)
                    return NativePath(value.ToString());
            }
            return "";
        }

        /// <summary>
        /// SQLite opens the file itself, below Mono: where MONO_IOMAP lets the program's managed
        /// file calls take backslashes as folder separators, the database path is read the same way.
        /// </summary>
        private static string NativePath(string path)
        {
            if (IO.Path.DirectorySeparatorChar == '/' && !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("MONO_IOMAP")))
                return path.Replace('\\', '/');
            return path;
        }

        internal static string ToSQLite(string connectionString)
        {
            var source = new DbConnectionStringBuilder();
            source.ConnectionString = connectionString ?? "";
            var target = new SQLiteConnectionStringBuilder();
            string path = FilePath(connectionString);
            if (path.Length > 0) target.DataSource = path;
            foreach (string key in new[] { "File Mode", "Mode" })
            {
                object value;
                if (source.TryGetValue(key, out value) && value != null && value.ToString().IndexOf("Read Only", StringComparison.OrdinalIgnoreCase) >= 0)
                    target.ReadOnly = true;
            }
            // Only an existing file opens, as with SQL Server Compact: SqlCeEngine.CreateDatabase makes new ones.
            target.FailIfMissing = true;
            return target.ConnectionString;
        }
    }
}

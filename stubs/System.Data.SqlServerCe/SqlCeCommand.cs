// Stand-in for SQL Server Compact's SqlCeCommand, written from the program's callers: a command
// on a SqlCeConnection that SQLite runs. The few pieces of SQL Server Compact's SQL that the
// program's own statements use and SQLite lacks are rewritten before they run (see Dialect):
// SELECT TOP (n), an int IDENTITY(seed, step) column, and INFORMATION_SCHEMA.TABLES. As in SQL
// Server Compact, a scalar that SQLite computes as a 64-bit integer (COUNT(*), for one) comes
// back as int where it fits.
using System.Data.Common;
using System.Data.SQLite;
using System.Text.RegularExpressions;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeCommand : DbCommand
    {
        private SqlCeConnection _connection;
        private SqlCeTransaction _transaction;
        private string _commandText = "";

        public SqlCeCommand() : this(new SQLiteCommand()) { }

        public SqlCeCommand(string commandText) : this()
        {
            CommandText = commandText;
        }

        public SqlCeCommand(string commandText, SqlCeConnection connection) : this(commandText)
        {
            Connection = connection;
        }

        internal SqlCeCommand(SQLiteCommand inner)
        {
            Inner = inner;
            _commandText = inner.CommandText ?? "";
            Parameters = new SqlCeParameterCollection(inner.Parameters);
        }

        internal SQLiteCommand Inner { get; }

        public override string CommandText
        {
            get { return _commandText; }
            set
            {
                _commandText = value ?? "";
                Inner.CommandText = Dialect.ToSQLite(_commandText);
            }
        }

        public override int CommandTimeout { get => Inner.CommandTimeout; set => Inner.CommandTimeout = value; }

        public override CommandType CommandType
        {
            get => Inner.CommandType;
            set => Inner.CommandType = value;
        }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get => Inner.UpdatedRowSource; set => Inner.UpdatedRowSource = value; }

        public new SqlCeConnection Connection
        {
            get => _connection;
            set
            {
                _connection = value;
                Inner.Connection = value?.Inner;
            }
        }

        public new SqlCeTransaction Transaction
        {
            get => _transaction;
            set
            {
                _transaction = value;
                Inner.Transaction = value?.Inner;
            }
        }

        public new SqlCeParameterCollection Parameters { get; }

        protected override DbConnection DbConnection { get => Connection; set => Connection = (SqlCeConnection)value; }

        protected override DbTransaction DbTransaction { get => Transaction; set => Transaction = (SqlCeTransaction)value; }

        protected override DbParameterCollection DbParameterCollection => Parameters;

        public new SqlCeParameter CreateParameter() => new SqlCeParameter();

        protected override DbParameter CreateDbParameter() => CreateParameter();

        public override void Cancel() => Inner.Cancel();

        public override void Prepare() => SqlCeException.Run(() => Inner.Prepare());

        public override int ExecuteNonQuery() => SqlCeException.Run(() => Inner.ExecuteNonQuery());

        public new SqlCeDataReader ExecuteReader() => ExecuteReader(CommandBehavior.Default);

        public new SqlCeDataReader ExecuteReader(CommandBehavior behavior)
        {
            return SqlCeException.Run(() => new SqlCeDataReader(Inner.ExecuteReader(behavior)));
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => ExecuteReader(behavior);

        public override object ExecuteScalar()
        {
            using (var reader = ExecuteReader(CommandBehavior.SingleRow))
            {
                if (!reader.Read()) return null;
                object value = reader.GetValue(0);
                if (value is long && reader.GetDataTypeName(0).Length == 0 && (long)value >= int.MinValue && (long)value <= int.MaxValue)
                    return (int)(long)value;
                return value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>Rewrites the parts of SQL Server Compact's SQL that SQLite lacks.</summary>
        internal static class Dialect
        {
            private static readonly Regex Top = new Regex(@"^(\s*SELECT\s+(?:DISTINCT\s+)?)TOP\s*(?:\(\s*(\d+)\s*\)|(\d+))\s*", RegexOptions.IgnoreCase);
            private static readonly Regex Identity = new Regex(@"\b(?:big|small|tiny)?int\s+IDENTITY\s*(?:\(\s*\d+\s*,\s*\d+\s*\))?", RegexOptions.IgnoreCase);
            private static readonly Regex Tables = new Regex(@"\[?\bINFORMATION_SCHEMA\]?\s*\.\s*\[?TABLES\b\]?", RegexOptions.IgnoreCase);
            // A month-first date literal compared with a column: SQL Server Compact reads it as a date;
            // SQLite compares text, and keeps dates as "yyyy-MM-dd HH:mm:ss".
            private static readonly Regex DateLiteral = new Regex(@"(<=|>=|<>|!=|=|<|>)\s*'(\d{1,2})/(\d{1,2})/(\d{4})(?:\s+(\d{1,2}):(\d{2})(?::(\d{2}))?\s*([AP]M)?)?'", RegexOptions.IgnoreCase);

            private const string TablesView =
                "(SELECT NULL AS TABLE_CATALOG, NULL AS TABLE_SCHEMA, name AS TABLE_NAME, " +
                "CASE type WHEN 'view' THEN 'VIEW' ELSE 'TABLE' END AS TABLE_TYPE " +
                "FROM sqlite_master WHERE type IN ('table', 'view') AND name NOT LIKE 'sqlite!_%' ESCAPE '!')";

            private static string IsoDate(Match m)
            {
                int hour = m.Groups[5].Success ? int.Parse(m.Groups[5].Value) : 0;
                if (m.Groups[8].Success)
                {
                    bool pm = m.Groups[8].Value.ToUpperInvariant() == "PM";
                    hour = hour % 12 + (pm ? 12 : 0);
                }
                var date = new DateTime(int.Parse(m.Groups[4].Value), int.Parse(m.Groups[2].Value), int.Parse(m.Groups[3].Value), hour,
                    m.Groups[6].Success ? int.Parse(m.Groups[6].Value) : 0, m.Groups[7].Success ? int.Parse(m.Groups[7].Value) : 0);
                return m.Groups[1].Value + " '" + date.ToString("yyyy-MM-dd HH:mm:ss", Globalization.CultureInfo.InvariantCulture) + "'";
            }

            internal static string ToSQLite(string sql)
            {
                if (sql.Length == 0) return sql;

                // SELECT TOP (n) ... becomes SELECT ... LIMIT n, put before a closing semicolon.
                Match top = Top.Match(sql);
                if (top.Success)
                {
                    string rest = sql.Substring(top.Length).TrimEnd();
                    bool semicolon = rest.EndsWith(";");
                    if (semicolon) rest = rest.Substring(0, rest.Length - 1).TrimEnd();
                    sql = top.Groups[1].Value + rest + " LIMIT " + (top.Groups[2].Success ? top.Groups[2].Value : top.Groups[3].Value) + (semicolon ? ";" : "");
                }

                // An identity column is SQLite's own row id, which counts up by itself.
                if (Identity.IsMatch(sql))
                {
                    bool ownKey = sql.IndexOf("PRIMARY KEY", StringComparison.OrdinalIgnoreCase) >= 0;
                    sql = Identity.Replace(sql, ownKey ? "INTEGER" : "INTEGER PRIMARY KEY AUTOINCREMENT", 1);
                }

                sql = DateLiteral.Replace(sql, IsoDate);

                return Tables.Replace(sql, TablesView);
            }
        }
    }
}

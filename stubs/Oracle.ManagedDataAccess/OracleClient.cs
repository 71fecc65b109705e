// Stand-in for Oracle.ManagedDataAccess.Client, written from the callers in 132 (not from the maker's
// code): a connection, command, data adapter and reader. Oracle is a host reached through the
// connection string the program stores; with no Oracle client on this machine, Open() fails and
// so does every command or fill that needs an open connection.
using System.Data;
using System.Data.Common;

namespace Oracle.ManagedDataAccess.Client
{
    public sealed class OracleConnection : DbConnection
    {
        private ConnectionState _state = ConnectionState.Closed;

        public OracleConnection() { ConnectionString = ""; }

        public OracleConnection(string connectionString) { ConnectionString = connectionString; }

        public override string ConnectionString { get; set; }
        public override string Database { get { return ""; } }
        public override string DataSource { get { return ""; } }
        public override string ServerVersion { get { return ""; } }
        public override ConnectionState State { get { return _state; } }

        public override void Open()
        {
            throw new System.InvalidOperationException("No Oracle client is installed on this machine; the Oracle server cannot be reached.");
        }

        public override void Close() { _state = ConnectionState.Closed; }

        public override void ChangeDatabase(string databaseName)
        {
            throw new System.InvalidOperationException("The connection is not open.");
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            throw new System.InvalidOperationException("The connection is not open.");
        }

        protected override DbCommand CreateDbCommand() { return new OracleCommand("", this); }
    }

    public sealed class OracleCommand : DbCommand
    {
        public OracleCommand() { CommandText = ""; CommandType = CommandType.Text; }

        public OracleCommand(string commandText, OracleConnection connection) : this()
        {
            CommandText = commandText;
            Connection = connection;
        }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public new OracleConnection Connection { get; set; }
        protected override DbConnection DbConnection { get { return Connection; } set { Connection = (OracleConnection)value; } }
        protected override DbParameterCollection DbParameterCollection { get { throw new System.NotSupportedException(); } }
        protected override DbTransaction DbTransaction { get; set; }

        // A connection never opens here (no Oracle client), so every execution fails as on a closed connection.
        private static System.Exception NotOpen()
        {
            return new System.InvalidOperationException("The connection is not open.");
        }

        public override void Cancel() { }
        public override void Prepare() { throw NotOpen(); }
        public override int ExecuteNonQuery() { throw NotOpen(); }
        public override object ExecuteScalar() { throw NotOpen(); }
        public new OracleDataReader ExecuteReader() { throw NotOpen(); }
        protected override DbParameter CreateDbParameter() { throw new System.NotSupportedException(); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { throw NotOpen(); }
    }

    /// <summary>
    /// The reader a command returns; only reachable through an open connection.
    /// </summary>
    public sealed class OracleDataReader : System.IDisposable
    {
        private OracleDataReader() { }

        public DataTable GetSchemaTable() { return new DataTable(); }

        public void Dispose() { }
    }

    public sealed class OracleDataAdapter : DbDataAdapter
    {
        public OracleDataAdapter(string selectCommandText, OracleConnection selectConnection)
        {
            SelectCommand = new OracleCommand(selectCommandText, selectConnection);
        }
    }
}

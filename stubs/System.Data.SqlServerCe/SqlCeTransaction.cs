// Stand-in for SQL Server Compact's SqlCeTransaction, written from the program's callers (the
// transactions that Entity Framework opens on a SqlCeConnection): a SQLite transaction on the
// connection's file.
using System.Data.Common;
using System.Data.SQLite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeTransaction : DbTransaction
    {
        private readonly SqlCeConnection _connection;

        internal SqlCeTransaction(SqlCeConnection connection, SQLiteTransaction inner)
        {
            _connection = connection;
            Inner = inner;
        }

        internal SQLiteTransaction Inner { get; }

        protected override DbConnection DbConnection => _connection;

        public override IsolationLevel IsolationLevel => Inner.IsolationLevel;

        public override void Commit() => SqlCeException.Run(() => Inner.Commit());

        public override void Rollback() => SqlCeException.Run(() => Inner.Rollback());

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }
}

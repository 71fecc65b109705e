// Stand-in for SQL Server Compact's SqlCeDataAdapter, written from the program's callers: fills a
// DataSet or DataTable (and its schema) from a SqlCeCommand's rows.
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeDataAdapter : DbDataAdapter
    {
        public SqlCeDataAdapter() { }

        public SqlCeDataAdapter(SqlCeCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }

        public SqlCeDataAdapter(string selectCommandText, SqlCeConnection selectConnection)
            : this(new SqlCeCommand(selectCommandText, selectConnection)) { }

        public new SqlCeCommand SelectCommand
        {
            get => (SqlCeCommand)base.SelectCommand;
            set => base.SelectCommand = value;
        }
    }
}

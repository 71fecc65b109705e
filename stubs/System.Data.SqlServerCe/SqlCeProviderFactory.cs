// Stand-in for SQL Server Compact's ADO.NET provider factory, written from the program's callers:
// DbProviderFactories.GetFactory("System.Data.SqlServerCe.4.0") and its CreateConnection, once
// the program's configuration registers this type under that name (see README).
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeProviderFactory : DbProviderFactory
    {
        public static readonly SqlCeProviderFactory Instance = new SqlCeProviderFactory();

        public override DbConnection CreateConnection() => new SqlCeConnection();

        public override DbCommand CreateCommand() => new SqlCeCommand();

        public override DbParameter CreateParameter() => new SqlCeParameter();

        public override DbDataAdapter CreateDataAdapter() => new SqlCeDataAdapter();
    }
}

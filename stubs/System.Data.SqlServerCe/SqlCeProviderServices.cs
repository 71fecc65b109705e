// Stand-in for SQL Server Compact's Entity Framework 6 provider, written from the program's
// callers (DbContexts built on a SqlCeConnection from DbProviderFactories): the provider of the
// served System.Data.SQLite.EF6 package does the work, here handed the SQLite connection, command
// and parameters that the SqlCe classes wrap, and its commands come back wrapped as SqlCeCommand
// so that Entity Framework can bind them to the SqlCeConnection and SqlCeTransaction it holds.
// The program's configuration registers it under "System.Data.SqlServerCe.4.0" (see README).
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.SQLite;
using System.Reflection;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeProviderServices : DbProviderServices
    {
        public static readonly SqlCeProviderServices Instance = new SqlCeProviderServices();

        // The package's provider and its Instance field are internal; Instance is what its own factory hands out.
        private static readonly DbProviderServices SQLite = (DbProviderServices)typeof(System.Data.SQLite.EF6.SQLiteProviderFactory).Assembly
            .GetType("System.Data.SQLite.EF6.SQLiteProviderServices", true).GetField("Instance", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);

        private SqlCeProviderServices() { }

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return SQLite.GetProviderManifestToken(((SqlCeConnection)connection).Inner);
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return SQLite.GetProviderManifest(manifestToken);
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            return new CommandDefinition(SQLite.CreateCommandDefinition(providerManifest, commandTree));
        }

        public override DbCommandDefinition CreateCommandDefinition(DbCommand prototype)
        {
            return new CommandDefinition(SQLite.CreateCommandDefinition(((SqlCeCommand)prototype).Inner));
        }

        protected override void SetDbParameterValue(DbParameter parameter, TypeUsage parameterType, object value)
        {
            SQLite.SetParameterValue(((SqlCeParameter)parameter).Inner, parameterType, value);
        }

        /// <summary>Hands out SQLite's prepared commands as SqlCeCommand.</summary>
        private sealed class CommandDefinition : DbCommandDefinition
        {
            private readonly DbCommandDefinition _inner;

            internal CommandDefinition(DbCommandDefinition inner)
            {
                _inner = inner;
            }

            public override DbCommand CreateCommand() => new SqlCeCommand((SQLiteCommand)_inner.CreateCommand());
        }
    }
}

using System;
using System.Collections.Generic;
using System.Reflection;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Desktop.Import.ODBCDatabase;
using PriraVik.Desktop.Import.ODBCDatabase.Models;
using Xunit;

namespace PriraVik.Tests.OdbcImport
{
    public class OdbcPrimaryTableTests
    {
        private static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        [Fact]
        public void ASingleRequestedTableIsQueriedWhenNoPrimaryTableIsSet()
        {
            // A source whose table and column lists are already read; it has no open connection,
            // so running the query fails and the error shows the SQL that was built.
            var source = new ODBCConnectionStringConnection(null, null, null);
            source.GetType().GetField("_connection", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(source, new ODBCConnection());
            Field<Dictionary<string, DatabaseTable>>(source, "_Tables").Add("Orders", new DatabaseTable { Name = "Orders" });
            Field<Dictionary<string, List<DatabaseColumn>>>(source, "_Columns").Add("Orders", new List<DatabaseColumn>());

            var search = new SelectionCriteria();
            search.RequestedTables.Add(new Table { Name = "Orders" });

            Exception e = Assert.ThrowsAny<Exception>(() => source.GetRecords(search));
            Assert.Contains("SELECT * FROM [Orders]", e.Message);
        }
    }
}

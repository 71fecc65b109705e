using System.Linq;
using PriraVik.DatabaseCopy.Business.Models;
using Xunit;

namespace PriraVik.Tests.BusinessObjects
{
    public class DatabaseCopyTests
    {
        [Fact]
        public void CopyJobSurvivesXmlSaveAndLoad()
        {
            var job = new DatabaseCopyModel();
            job.SourceDatabase.Driver = DriverType.SQLCE;
            job.SourceDatabase.DatabaseName = "Toolbox.sdf";
            job.DestinationDatabase.Driver = DriverType.SQLServer;
            job.DestinationDatabase.ServerName = "db-host";
            job.DestinationDatabase.DatabaseAuthentication = DatabaseAuthenticationType.SQLDatabaseAuthentication;
            job.DestinationDatabase.NewDatabase = true;
            var table = new TableInfo("Order Details", "Order Details") { DeleteRows = true, Selected = true };
            table.ColumnInfoList.Add(new ColumnInfo("OrderID") { DataType = "int", MaximumLength = 4 });
            table.MappingTableRelationships.Add(new TableRelationship(true, "Orders", "dbo", "Order Details", "FK_Order", "Order Details", false));
            job.SelectedTables.Add(table);

            var loaded = DatabaseCopyModel.DeSerialize(job.Serialize());

            Assert.Equal("Toolbox.sdf", loaded.SourceDatabase.DatabaseName);
            Assert.Equal(DriverType.SQLServer, loaded.DestinationDatabase.Driver);
            Assert.Equal(DatabaseAuthenticationType.SQLDatabaseAuthentication, loaded.DestinationDatabase.DatabaseAuthentication);
            Assert.True(loaded.DestinationDatabase.NewDatabase);
            var t = loaded.SelectedTables.Single();
            Assert.Equal("Order_Details", t.MappingTableName);
            Assert.True(t.DeleteRows);
            Assert.Equal("int", t.ColumnInfoList.Single().DataType);
            Assert.Equal("FK_Order", t.MappingTableRelationships.Single().ForeignKeyName);
        }
    }
}

using System.Data;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Integration.Business.Models;
using Unity;
using Xunit;

namespace PriraVik.Tests.BusinessObjects
{
    public class IntegrationBusinessTests
    {
        [Fact]
        public void CoreToolboxColumnsCarryTheCurrentContextOnce()
        {
            var container = new UnityContainer();
            var sender = new CurrentSenderService();
            sender.SetSender(new Sender { Name = "Main Warehouse", AccountNumber = "123456789" });
            container.RegisterInstance<ICurrentSender>(sender);
            container.RegisterInstance<IUser>(new User { UserName = "clerk", IsAuthenticated = true, ParentGroup = new Group { GroupName = "Shipping" } });
            container.RegisterInstance<ISelectedIntegration>(new SelectedIntegration { Name = "Orders" });
            var data = new DataTable();
            data.Columns.Add("Order");
            data.Columns.Add(ToolboxConstantCoreFields.ImportDataSourceName);
            data.Rows.Add("A1", "orders.csv");
            data.Rows.Add("A2", "");

            ToolboxConstantCoreFields.AddCoreToolboxData(data, "source", "in.csv", container);

            var row = data.Rows[1];
            Assert.Equal("Main Warehouse", row[ToolboxConstantCoreFields.SenderName]);
            Assert.Equal("123456789", row[ToolboxConstantCoreFields.SenderAccount]);
            Assert.Equal("clerk", row[ToolboxConstantCoreFields.ToolboxUserName]);
            Assert.Equal("Shipping", row[ToolboxConstantCoreFields.GroupName]);
            Assert.Equal("Orders", row[ToolboxConstantCoreFields.IntegrationProfileName]);
            Assert.Equal("source", row[ToolboxConstantCoreFields.ImportDataSourceName]);
            Assert.Equal("orders.csv", data.Rows[0][ToolboxConstantCoreFields.ImportDataSourceName]);
            Assert.Equal("in.csv", row[ToolboxConstantCoreFields.DataSourceFileName]);

            // A table that already holds the core columns is left as it is.
            sender.SetSender(new Sender { Name = "Other" });
            ToolboxConstantCoreFields.AddCoreToolboxData(data, "source", "in.csv", container);
            Assert.Equal("Main Warehouse", row[ToolboxConstantCoreFields.SenderName]);
        }
    }
}

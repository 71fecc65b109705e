using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Desktop.Import.ODBCDatabase.Data;
using PriraVik.Desktop.Import.ODBCDatabase.Models;
using PriraVik.Desktop.Import.ODBCDatabase.ViewModels;
using PriraVik.Desktop.Import.ODBCDatabase.Views;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;
using DataProviderType = PriraVik.Desktop.Import.ODBCDatabase.Models.DataProviderType;

namespace PriraVik.Tests.OdbcImport
{
    public class ODBCConnectionStringTests
    {
        class View : IODBCManageConnectionsPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        [Fact]
        public void TheSavedConnectionStringNamesThePickedDriver()
        {
            var c = new UnityContainer();
            var events = new EventAggregator();
            var postgres = new DataProviderType { DatabaseID = 7, Name = "PostgreSQL", Driver = "PostgreSQL Unicode" };
            c.RegisterInstance(Stand<IDataProviderProvider>.Of(m => m.MethodName == "Get" && m.ArgCount == 0 ? new List<DataProviderType> { postgres } : null));
            c.RegisterInstance(Stand<IDataProviderVerbProvider>.Of(m => m.MethodName == "GetProvider" ? new List<VerbItem> { new VerbItem { Verb = "Server", Description = "Server" } } : null));
            ProviderSource saved = null;
            c.RegisterInstance(Stand<IProviderSourceProvider>.Of(m => { if (m.MethodName == "Insert") saved = (ProviderSource)m.Args[0]; return null; }));
            var popup = new ODBCManageConnectionsPopupViewModel(new View(), events, c);

            popup.ConnectionName = "Orders";
            popup.SelectedProvider = popup.Providers.Single();
            popup.Verbs.Single().SelectedValue = "db1";
            popup.AddCommand.Execute(null);

            // As the "ODBC Connection String" source reads the saved connection.
            var connection = (ODBCConnection)new XmlSerializer(typeof(ODBCConnection)).Deserialize(new StringReader(new string(saved.XML)));
            Assert.Equal("Driver={PostgreSQL Unicode};Server=db1;", connection.ConnectionString);
        }

        class DriverView : IAddODBCDriverPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        [Fact]
        public void AStoredProfileKeepsItsDateEncloserWhenLoadedAndSavedAgain()
        {
            var c = new UnityContainer();
            var stored = new DataProviderType { DatabaseID = 4, Name = "Access", Driver = "Microsoft Access Driver (*.mdb)", DriverKeyWords = new[] { "DBQ" }, DateEncloser = "#" };
            DataProviderType saved = null;
            var done = new ManualResetEventSlim();
            c.RegisterInstance(Stand<IDataProviderProvider>.Of(m =>
            {
                if (m.MethodName == "Get") return stored;
                if (m.MethodName == "Update") { saved = (DataProviderType)m.Args[0]; done.Set(); }
                return null;
            }));
            c.RegisterInstance(Stand<IDataProviderVerbProvider>.Of());
            var popup = new AddODBCDriverPopupViewModel(new DriverView(), new EventAggregator(), c, null, null);

            popup.Load(4);
            Assert.Equal("#", popup.DateEncloser);
            popup.SaveCommand.Execute(null);

            Assert.True(done.Wait(5000));
            Assert.Equal("#", saved.DateEncloser);
        }
    }
}

using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.Import.SQL.Models;
using PriraVik.Desktop.Import.SQL.ViewModels;
using PriraVik.Desktop.Import.SQL.Views;
using Unity;
using Xunit;

namespace PriraVik.Tests.ImportConnectionStrings
{
    /// <summary>The SQL Server import's (140) connection popup.</summary>
    public class SQLServerSetupPopupTests
    {
        class View : ISQLServerSetupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        [Fact]
        public void TheFormIsToldOfTheConnectionALoadedSourceOrClearPutsInPlace()
        {
            var popup = new SQLServerSetupViewModel(new View(), new EventAggregator(), new UnityContainer(), null, null);
            var told = new List<string>();
            popup.PropertyChanged += (s, e) => told.Add(e.PropertyName);
            var xml = new StringWriter();
            new XmlSerializer(typeof(SQLServerConnection)).Serialize(xml, new SQLServerConnection { DataSource = "srv2", InitialCatalog = "orders" });

            popup.SetProvider(new ProviderSource { DatabaseID = 3, Name = "Orders", XML = xml.ToString().ToCharArray() });
            Assert.Contains("Connection", told);
            Assert.Equal("srv2", popup.Connection.DataSource);

            told.Clear();
            popup.ClearCommand.Execute(null);
            Assert.Contains("Connection", told);
            Assert.NotEqual("srv2", popup.Connection.DataSource);
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Desktop.Import.SQLCompact.Models;
using PriraVik.Desktop.Import.SQLCompact.ViewModels;
using PriraVik.Desktop.Import.SQLCompact.Views;
using PriraVik.Tests.Data;
using Unity;
using Unity.Resolution;
using Xunit;

namespace PriraVik.Tests.DataSources
{
    /// <summary>The SQL Compact source's setup popup (069), saving into the local database.</summary>
    [Collection("Infrastructure settings folder")]
    public class SQLCompactSetupTests
    {
        private class PlainView : ISQLCompactSetupView
        {
            public PriraVik.Client.Infrastructure.IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        [Fact]
        public void SecondSourceTypedAfterASaveIsSaved()
        {
            LocalDatabase.Create();
            var c = LocalDatabase.Container();
            c.RegisterType<IProviderSourceProvider, PriraVik.Data.SQLProvider.ProviderSourceProvider>();
            var popup = c.Resolve<SQLCompactSetupViewModel>(new DependencyOverride<ISQLCompactSetupView>(new PlainView()));
            // The view's fields edit the connection it was last told of, as its bindings do.
            SQLCEConnection shown = popup.Connection;
            var saved = new AutoResetEvent(false);
            popup.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "Connection") { shown = popup.Connection; }
                if (e.PropertyName == "WindowState") { saved.Set(); }
            };

            foreach (string name in new[] { "first", "second" })
            {
                popup.SourceName = name;
                shown.DataSourceName = name + ".sdf";
                popup.AddCommand.Execute(null);
                saved.WaitOne(5000);
            }

            List<ProviderSource> sources = c.Resolve<IProviderSourceProvider>().GetItemNames(null, new List<int>(), true);
            ProviderSource second = c.Resolve<IProviderSourceProvider>().Get(sources.Single(k => k.Name == "second").DatabaseID.Value);
            Assert.Contains("<DataSourceName>second.sdf</DataSourceName>", new string(second.XML));
        }

        [Fact]
        public void ASourceSavedWithoutANameIsReportedAndTheTypedFileKept()
        {
            LocalDatabase.Create();
            var c = LocalDatabase.Container();
            c.RegisterType<IProviderSourceProvider, PriraVik.Data.SQLProvider.ProviderSourceProvider>();
            var popup = c.Resolve<SQLCompactSetupViewModel>(new DependencyOverride<ISQLCompactSetupView>(new PlainView()));
            var shown = new List<string>();
            var answered = new ManualResetEventSlim();
            c.Resolve<IEventAggregator>().GetEvent<DisplayMessageEvent>().Subscribe(m => { shown.Add(m.Title); answered.Set(); }, true);
            SQLCEConnection typed = popup.Connection;
            typed.DataSourceName = "orders.sdf";

            // The source name is left blank; the database requires one.
            popup.AddCommand.Execute(null);

            Assert.True(answered.Wait(5000));
            Assert.Equal(new[] { "Database Error" }, shown);
            Assert.Same(typed, popup.Connection);
        }
    }
}

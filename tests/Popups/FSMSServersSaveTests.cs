using System.Collections.Generic;
using System.Linq;
using System.Threading;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using FSMSServerProvider = PriraVik.Data.SQLProvider.FSMSServerProvider;
using SettingsFileProvider = PriraVik.Data.SQLProvider.SettingsFileProvider;
using PriraVik.Desktop.Client.ViewModels;
using PriraVik.Tests.Data;
using Unity;
using Xunit;

namespace PriraVik.Tests.Popups
{
    /// <summary>
    /// The FSMS Servers popup saves the order chosen as the "FSMSDefaultList" settings file; the
    /// shell and the popup read the allowed servers back in that order.
    /// </summary>
    public class FSMSServersSaveTests
    {
        class View : Desktop.Client.Views.IFSMSDefaultServersPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        /// <summary>Runs a load's completion on its worker, then lets the test go on.</summary>
        class Done : SynchronizationContext
        {
            public readonly ManualResetEventSlim Ran = new ManualResetEventSlim();
            public override void Post(SendOrPostCallback d, object state) { d(state); Ran.Set(); }
        }

        [Fact]
        public void ASavedOrderIsReadBackAndLeavesAnotherSettingAsItWas()
        {
            LocalDatabase.Create();
            IUnityContainer c = LocalDatabase.Container();
            c.RegisterInstance<Desktop.Client.Views.IFSMSDefaultServersPopupView>(new View());
            c.RegisterInstance<ISettingsContext>(null);
            c.RegisterType<ISettingFileProvider, SettingsFileProvider>();
            c.RegisterType<ISettingsFileStore, SettingsFileDatabaseStore>();
            c.RegisterType<IFSMSServerProvider, FSMSServerProvider>();
            c.RegisterType<IFSMSServerLists, FSMSServerLists>();
            var store = c.Resolve<ISettingsFileStore>();
            foreach (string name in new[] { "A", "B", "C" })
            {
                c.Resolve<IFSMSServerProvider>().Insert(new FSMSServer { Name = name, Address = "fsms-" + name }, null, null);
                store.Save(new SaveFileSettings { ItemToSave = name, Name = "other" + name, SettingType = "other", SettingSubType = "other", FileTypeAccessLevel = SettingFileType.Global });
            }
            var popup = c.Resolve<FSMSDefaultServersPopupViewModel>();

            // Moved up: C over B, then C over A; the second save rewrites the first.
            for (int i = 2; i > 0; i--)
            {
                var done = new Done();
                SynchronizationContext before = SynchronizationContext.Current;
                SynchronizationContext.SetSynchronizationContext(done);
                try { popup.SettingFileType = SettingFileType.Client; }
                finally { SynchronizationContext.SetSynchronizationContext(before); }
                Assert.True(done.Ran.Wait(30000));
                popup.SelectedServer = popup.Servers[i];
                popup.UpCommand.Execute(null);
                List<string> order = popup.Servers.Select(k => k.Name).ToList();
                popup.SaveCommand.Execute(null);
                Assert.Equal(order, c.Resolve<IFSMSServerLists>().GetAllowedServers().Select(k => k.Name));
            }
            Assert.Equal("C", popup.Servers[0].Name);
            Assert.Equal(new[] { "A", "B", "C" }, store.GetAll<string>(new SettingFile { ObjectType = "other", ObjectSubType = "other" }).OrderBy(k => k));
        }
    }
}

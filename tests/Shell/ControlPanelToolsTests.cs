using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Desktop.Client;
using PriraVik.Desktop.Client.ViewModels;
using PriraVik.Desktop.Client.Views;
using PriraVik.Tests.Data;
using Unity;
using Xunit;

namespace PriraVik.Tests.Shell
{
    public interface ISampleLookup { }
    public class FirstLookup : ISampleLookup { }
    public class SecondLookup : ISampleLookup { }

    /// <summary>
    /// The Control Panel's Transaction Broker over the shell's registrations, the settings file
    /// store and 006's providers, and 057's backup of one group's items.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class ControlPanelToolsTests
    {
        private class View : ITransactionBrokerPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        /// <summary>The shell's services, and a module's two providers of one transaction.</summary>
        private static IUnityContainer Shell()
        {
            LocalDatabase.Create();
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            typeof(Bootstrapper).GetMethod("RegisterServices", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { c });
            c.RegisterInstance<IApplicationCommands>(null);
            c.RegisterType<ISettingsProvider, PriraVik.Data.SQLProvider.SettingsProvider>();
            c.RegisterType<ISettingFileProvider, PriraVik.Data.SQLProvider.SettingsFileProvider>();
            c.RegisterType<ITransactionBrokerPopupView, View>();
            var store = c.Resolve<ITransactionStore>();
            store.TransactionTypes.Add(new TransactionStoreItem(typeof(ISampleLookup), "Sample Lookup"));
            store.TransactionMappedTypes.Add(new TransactionStoreMapping(typeof(ISampleLookup), typeof(FirstLookup), "First"));
            store.TransactionMappedTypes.Add(new TransactionStoreMapping(typeof(ISampleLookup), typeof(SecondLookup), "Second"));
            return c;
        }

        /// <summary>The shell opens the broker maximized; its rows are shown once loaded.</summary>
        private static TransactionBrokerPopupViewModel OpenBroker(IUnityContainer c)
        {
            var broker = c.Resolve<TransactionBrokerPopupViewModel>();
            broker.WindowState = PopupWindowState.Maximized;
            Assert.True(SpinWait.SpinUntil(() => broker.Transactions != null && broker.Transactions.Count == 1 && broker.Transactions[0].Visible, 10000));
            return broker;
        }

        [Fact]
        public void BrokerChoiceSavedIsFoundAgainAndSavedInPlace()
        {
            var c = Shell();
            var broker = OpenBroker(c);
            var row = broker.Transactions.Single();
            row.SelectedItem = row.AllowedItems.Single(k => k.Name == "Second");
            broker.SaveCommand.Execute(null);

            broker = OpenBroker(c);
            Assert.Equal("Second", broker.Transactions.Single().SelectedItem.Name);
            broker.SaveCommand.Execute(null);
            Assert.Single(c.Resolve<ISettingFileProvider>().GetItemNames(typeof(TransacationStore).FullName, "", null, new List<int>(), true));
        }

        [Fact]
        public void BrokerUpdateSavesTheLevelForThisMachine()
        {
            var c = Shell();
            var broker = OpenBroker(c);
            broker.SettingFileType = SettingFileType.User;

            broker.UpdateCommand.Execute(null);

            // As the shell reads it back at the context's level for this machine.
            var context = c.Resolve<ISettingsContext>();
            var settings = c.Resolve<ISettingsCollection>("TransactionBroker");
            settings.Load(context.ImplementationLevel, context.MachineName);
            Assert.Equal(SettingFileType.User, (SettingFileType)Enum.Parse(typeof(SettingFileType), settings.Values.Single().Value));
        }

        /// <summary>The backup popup sends a chosen group as Group with the group's ID.</summary>
        [Fact]
        public void GroupBackupWritesTheGroupsItemsAndRestoresThem()
        {
            LocalDatabase.Create();
            var c = LocalDatabase.Container();
            c.RegisterType<ISenderProvider, PriraVik.Data.SQLProvider.SenderProvider>();
            c.RegisterType<ISecurityProvider, PriraVik.Data.SQLProvider.RoleProvider>();
            int group = c.Resolve<ISecurityProvider>().Group_Add("Dock Crew");
            var senders = c.Resolve<ISenderProvider>();
            senders.Insert(DataProviderTests.NewSender("Crew Dock"), null, group);
            string folder = Path.Combine(Path.GetTempPath(), "PriraVikDataTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var info = new BackupRestoreInformation { FolderPath = folder + "\\", JobID = "backup", Level = RestoreLevel.Group, SecurityID = group, RestoreType = RestoreAppendOverwriteType.Overwrite };
            var backup = c.Resolve<PriraVik.Desktop.BackupRestore.Services.SenderProvider>();

            var written = backup.Backup(info);
            Assert.False(written.Error, written.Message);
            Assert.Contains("Crew Dock", Encoding.UTF8.GetString(Convert.FromBase64String(File.ReadAllText(Directory.GetFiles(folder).Single()))));
            senders.Delete(null, group, false);
            var restored = backup.Restore(info);

            Assert.False(restored.Error, restored.Message);
            Assert.Equal("Crew Dock", senders.Get(null, new List<int> { group }, false).Single().Name);
        }
    }
}

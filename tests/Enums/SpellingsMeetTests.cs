using System.Linq;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Client.Models;
using PriraVik.Desktop.Databases.ViewModels;
using PriraVik.Desktop.Databases.Views;
using PriraVik.Tests.Data;
using Unity;
using Xunit;

namespace PriraVik.Tests.Enums
{
    /// <summary>
    /// Enums written after the first commit give one value to one meaning: what is published or
    /// saved under one of its spellings is heard or read under another.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class SpellingsMeetTests
    {
        private class PlainView : ICommodityView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        /// <summary>
        /// 006's commodity provider announces a new row as AddCommodity (the WPF dispatcher it
        /// publishes through is absent here, so the test publishes its payload); the commodity
        /// screen waits for Add.
        /// </summary>
        [Fact]
        public void CommodityScreenListsTheRowTheProviderAnnouncesAsAdded()
        {
            LocalDatabase.Create();
            var c = LocalDatabase.Container();
            c.RegisterType<ICommodityProvider, PriraVik.Data.SQLProvider.CommodityProvider>();
            c.RegisterType<ILocationProvider, PriraVik.Data.SQLProvider.LocationProvider>();
            var events = c.Resolve<IEventAggregator>();
            var screen = new CommodityViewModel(new PlainView(), events, c, c.Resolve<ILogger>(), c.Resolve<IUserSecurityPermissions>());
            var commodities = c.Resolve<ICommodityProvider>();
            int id = commodities.Insert(new Commodity { ID = "widget", Description = "Steel widget", NumberOfUnits = 1, CountryOfManufacture = "US" }, null, null);
            Assert.DoesNotContain(screen.Items, k => ((Commodity)k.Item).DatabaseID == id);

            events.GetEvent<DatabaseUpdateEvent>().Publish(new DatabaseUpdatePayload { DatabaseName = "COMMODITY", Action = DatabaseAction.AddCommodity, Item = commodities.Get(id) });

            Assert.Contains(screen.Items, k => ((Commodity)k.Item).DatabaseID == id);
        }

        /// <summary>
        /// The settings file store labels a file saved for everyone as global; the shell's saved
        /// file lists name its owner by comparing with Global.
        /// </summary>
        [Fact]
        public void FileSavedForEveryoneIsListedAsEveryones()
        {
            LocalDatabase.Create();
            var c = LocalDatabase.Container();
            c.RegisterType<ISettingFileProvider, PriraVik.Data.SQLProvider.SettingsFileProvider>();
            c.RegisterType<ISettingsFileStore, SettingsFileDatabaseStore>();
            c.Resolve<ISettingsFileStore>().Save(new SaveFileSettings { ItemToSave = new SettingFile(), Name = "Shared", SettingType = typeof(SettingFile).FullName, SettingSubType = "", FileTypeAccessLevel = SettingFileType.Global });

            var file = GetSettingsFile.GetFiles(c, typeof(SettingFile), null).Single(k => k.Name == "Shared");

            Assert.Equal("Everyone", file.Owner);
        }
    }
}

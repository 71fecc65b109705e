using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.Client.Events;
using PriraVik.Desktop.Client.ViewModels;
using PriraVik.Desktop.Client.Views;
using PriraVik.Tests.Infrastructure;
using Unity;
using Xunit;

namespace PriraVik.Tests.Shell
{
    /// <summary>
    /// The repository settings popup that the module manager opens by type name.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class ModuleRepositorySettingsTests
    {
        private class FakeView : IModuleRepositorySettingsPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        [Fact]
        public void SaveWritesTheCatalogSettingsAndAnnouncesThem()
        {
            var c = new UnityContainer();
            var events = new EventAggregator();
            c.RegisterInstance<IEventAggregator>(events);
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            c.RegisterType<IUserSecurityPermissions, UserSecurityPermissions>();
            c.RegisterType<IModuleRepositorySettingsPopupView, FakeView>();
            string saved = null;
            events.GetEvent<OnlineCatalogListSavedEvent>().Subscribe(s => saved = s);

            var vm = (PopupViewModelBase)c.Resolve(GetTypes.ReturnType("PriraVik.Desktop.Client.ViewModels.ModuleRepositorySettingsPopupViewModel"));
            var popup = (ModuleRepositorySettingsPopupViewModel)vm;
            var item = new ModuleRepositorySettingItem { Description = "Local", ModulePath = @"C:\Repo\", ProviderName = typeof(FolderRepository).FullName };
            popup.Repositories.Clear();
            popup.Repositories.Add(item);
            popup.DefaultProviderKey = item.UniqueID;
            popup.DoNotInstallUpdates = true;
            popup.Save();

            var settings = new ModuleCatalogSettings(null, c);
            settings.Load();
            Assert.Equal(@"C:\Repo\", settings.DefaultRepository.ModulePath);
            Assert.True(settings.DoNotInstallUpdates);
            Assert.Equal("Saved online catalogs", saved);
        }
    }
}

// The module that registers the purge (085 opens
// PurgeViewModel by name, and PurgeService purges at startup once it is made).
using System.Collections.Generic;
using Microsoft.Practices.Prism.Modularity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Purge.Models;
using PriraVik.Desktop.Purge.Services;
using PriraVik.Desktop.Purge.ViewModels;
using PriraVik.Desktop.Purge.Views;
using Unity;
using Unity.Lifetime;

namespace PriraVik.Desktop.Purge
{
    [Module(ModuleName = ModuleName.Name)]
    public class ModuleBootstrapper : IBaseModuleNonGraphic
    {
        private IUnityContainer _container;
        private ISecuritySecuredItemRegistry _securityRegistry;

        public ModuleBootstrapper(IUnityContainer container, ISecuritySecuredItemRegistry securityRegistry)
        {
            _container = container;
            _securityRegistry = securityRegistry;
        }

        public string ModuleUniqueGUID
        {
            get { return Security.GUID; }
        }

        public string SettingPath
        {
            get { return Paths.SettingsPath; }
        }

        public string ModuleDisplayName
        {
            get { return ModuleName.Name; }
        }

        public void RegisterModuleSecurity()
        {
            List<SecuredItem> securedItems = new List<SecuredItem>();
            securedItems.Add(BaseSecurityItem.CreateModule(Security.Menu.Name, Security.Menu.Key));
            _securityRegistry.RegisterSecureItem(securedItems);
        }

        public void Initialize()
        {
            _container.RegisterType<ISQLConnection, SQLProvider>();
            _container.RegisterType<IModuleCatalogCleaner, ModuleCatalogCleaner>();
            _container.RegisterType<INewInstallCleanUp, ModuleCatalogCleaner>();
            _container.RegisterType<IPurgeView, PurgeView>();
            _container.RegisterType<IPurgeViewModel, PurgeViewModel>();
            _container.RegisterType<IPurgeService, PurgeService>(new ContainerControlledLifetimeManager());
            RegisterModuleSecurity();
            // The service subscribes to the start-up event when it is made.
            _container.Resolve<IPurgeService>();
        }
    }
}

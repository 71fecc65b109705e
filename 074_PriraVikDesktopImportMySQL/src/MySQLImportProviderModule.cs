using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Import.MySQL.Models;
using PriraVik.Desktop.Import.MySQL.ViewModels;
using PriraVik.Desktop.Import.MySQL.Views;
using Microsoft.Practices.Prism.Modularity;
using Unity;
using System.Collections.Generic;

namespace PriraVik.Desktop.Import.MySQL
{
    /// <summary>
    /// Registers the setup popup and adds the "MySQL" data source, whose connection manager is
    /// MySQLSetupPopupViewModel and whose provider is MySQLConnection.
    /// </summary>
    [Module(ModuleName = ModuleName.Name)]
    public class MySQLImportProviderModule : IBaseModuleNonGraphic
    {
        private readonly IUnityContainer _container;
        private readonly ISecuritySecuredItemRegistry _securityRegistry;

        public MySQLImportProviderModule(IUnityContainer container, ISecuritySecuredItemRegistry securityRegistry)
        {
            _container = container;
            _securityRegistry = securityRegistry;
        }

        public string ModuleUniqueGUID { get { return "5b0e7d8c-6f2a-4f0e-9a51-3c6d2e7b1a94"; } }

        public string SettingPath { get { return Paths.SettingsPath; } }

        public string ModuleDisplayName { get { return ModuleName.Name; } }

        public void RegisterModuleSecurity()
        {
            _securityRegistry.RegisterSecureItem(new List<SecuredItem>());
        }

        public void Initialize()
        {
            _container.RegisterType<IMySQLSetupPopupViewModel, MySQLSetupPopupViewModel>();
            _container.RegisterType<IMySQLSetupPopupView, MySQLSetupPopupView>();

            IDataSourceProviderService sourceProvider = _container.Resolve<IDataSourceProviderService>();
            DataSource ds = new DataSource();
            ds.ConnectionManagerType = typeof(MySQLSetupPopupViewModel);
            ds.Name = "MySQL";
            ds.ProviderType = typeof(MySQLConnection);
            sourceProvider.DataSourceProviders.Add(ds);
            RegisterModuleSecurity();
        }
    }
}

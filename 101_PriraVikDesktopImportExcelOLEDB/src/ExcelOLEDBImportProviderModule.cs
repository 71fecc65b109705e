using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Import.ExcelOLEDB.Models;
using PriraVik.Desktop.Import.ExcelOLEDB.ViewModels;
using PriraVik.Desktop.Import.ExcelOLEDB.Views;
using Microsoft.Practices.Prism.Modularity;
using Unity;
using System.Collections.Generic;

namespace PriraVik.Desktop.Import.ExcelOLEDB
{
    /// <summary>
    /// Registers the setup popup and adds the "Excel OLE DB" data source, whose connection
    /// manager is ExcelOLEDBSetupPopupViewModel and whose provider is ExcelOleDbConnection.
    /// </summary>
    [Module(ModuleName = "Import Provider Excel OLEDB")]
    public class ExcelOLEDBImportProviderModule : IBaseModuleNonGraphic
    {
        private readonly IUnityContainer _container;
        private readonly ISecuritySecuredItemRegistry _securityRegistry;

        public ExcelOLEDBImportProviderModule(IUnityContainer container, ISecuritySecuredItemRegistry securityRegistry)
        {
            _container = container;
            _securityRegistry = securityRegistry;
        }

        public string ModuleUniqueGUID { get { return Security.GUID; } }

        public string SettingPath { get { return Paths.SettingsPath; } }

        public string ModuleDisplayName { get { return "Import Provider Excel OLEDB"; } }

        public void RegisterModuleSecurity()
        {
            _securityRegistry.RegisterSecureItem(new List<SecuredItem>());
        }

        public void Initialize()
        {
            _container.RegisterType<IExcelOLEDBSetupPopupViewModel, ExcelOLEDBSetupPopupViewModel>();
            _container.RegisterType<IExcelOLEDBSetupPopupView, ExcelOLEDBSetupPopupView>();

            IDataSourceProviderService sourceProvider = _container.Resolve<IDataSourceProviderService>();
            DataSource ds = new DataSource();
            ds.ConnectionManagerType = typeof(ExcelOLEDBSetupPopupViewModel);
            ds.Name = "Excel OLE DB";
            ds.ProviderType = typeof(ExcelOleDbConnection);
            sourceProvider.DataSourceProviders.Add(ds);
            RegisterModuleSecurity();
        }
    }
}

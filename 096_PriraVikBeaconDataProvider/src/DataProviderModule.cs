using PriraVik.Beacon.BusinessObjects.DataProviders;
using PriraVik.Beacon.DataProvider.Providers;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;
using Microsoft.Practices.Prism.Modularity;
using Unity;
using System;

namespace PriraVik.Beacon.DataProvider
{
    /// <summary>
    /// This is a Prism module
    /// </summary>
    /// <seealso cref="Microsoft.Practices.Prism.Modularity.IModule" />
    [Module(ModuleName = "Beacon SQL Provider")]
    public class DataProviderModule : IBaseModuleNonGraphic
    {
        /// <summary>
        /// The container
        /// </summary>
        private IUnityContainer _container;

        /// <summary>
        /// The unique GUID for this module.
        /// </summary>
        public string ModuleUniqueGUID
        {
            get { return "68fa63b2-2f9c-4177-a9a3-7bf935cf4074"; }
        }


        /// <summary>
        /// Files to load by this module located in 'Settings' folder
        /// </summary>
        public string SettingPath
        {
            // Uses the host's shared settings folder rather than a folder of its own.
            get { return PriraVik.Client.Infrastructure.Paths.SettingsPath; }
        }

        /// <summary>
        /// Friendly (display) name for the module
        /// </summary>
        public string ModuleDisplayName
        {
            get { return "Beacon SQL Provider"; }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="DataProviderModule"/> class.
        /// </summary>
        /// <param name="container">The container.</param>
        public DataProviderModule(IUnityContainer container)
        {
            // The container is kept so that Initialize can register types later.
            _container = container;
        }


        /// <summary>
        /// Registers the module security.
        /// </summary>
        public void RegisterModuleSecurity()
        {
        }


        /// <summary>
        /// Initializes the module.
        /// </summary>
        public void Initialize()
        {
            // Only type mappings are made here and no provider is built, so database settings are
            // not read until a provider is resolved. The migrateable updater is registered under a
            // name, so it can sit beside other ICodeFirstMigrateable registrations.
            try
            {
                //Register Service Level Provider
                this._container.RegisterType<ICodeFirstMigrateable, UpdateEntity>("Beacondade8e-1d7a-45de-bbff-010f75fd4036");

                // These are unnamed default mappings with no lifetime manager. Unity therefore
                // builds a new provider on every resolve.
                this._container.RegisterType<IProductIndexProvider, PriraVik.Beacon.DataProvider.Providers.ProductIndexProvider>();
                this._container.RegisterType<IChargeableCodeProvider, PriraVik.Beacon.DataProvider.Providers.ChargeableCodeProvider>();
                this._container.RegisterType<IShipmentRecordProvider, PriraVik.Beacon.DataProvider.Providers.ShipmentRecordProvider>();
                // AirbillTypeCodeProvider loads the database settings in its constructor, so each
                // resolve reads them again.
                this._container.RegisterType<IAirBillTypeProvider, PriraVik.Beacon.DataProvider.Providers.AirbillTypeCodeProvider>();
                this._container.RegisterType<IFileImportProvider, PriraVik.Beacon.DataProvider.Providers.ImportedFileProvider>();
            }
            catch (Exception ex)
            {

                var x = ex.Message;
            }
        }
    }
}

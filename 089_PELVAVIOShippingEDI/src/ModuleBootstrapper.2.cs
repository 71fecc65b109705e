/*
 * Prism module without UI that, when initialized, registers in the Unity container the EDI
 * shipment provider, the module logger, three named drop providers and two named configuration
 * items so the host can resolve them. The logger and event aggregator are resolved once in the
 * constructor, and no security setup is done.
 */
using System;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using Unity;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.EDI.ConfigurationItems;
using PELVAVIO.Shipping.EDI.Models;
using PELVAVIO.Shipping.EDI.Services;

namespace PELVAVIO.Shipping.EDI
{
    [Module(ModuleName = "PELVAVIO Upload")]
    public class ModuleBootstrapper : IBaseModuleNonGraphic
    {
        private readonly IUnityContainer _container;
        private readonly ILogger _logger;
        private readonly IEventAggregator _eventAggregator;

        public ModuleBootstrapper(IUnityContainer container)
        {
            _container = container;
            _logger = _container.Resolve<ILogger>();
            _eventAggregator = _container.Resolve<IEventAggregator>();
        }

        public void RegisterModuleSecurity()
        {
        }

        #region IBaseModuleNonGraphic Members

        public void Initialize()
        {
            try
            {
                // Unnamed registrations become the default mapping for their interface; the drop
                // providers and configuration items below are registered under names so several
                // implementations of one interface can coexist.
                _container.RegisterType<BusinessObjects.Providers.IEDIProvider, Models.EDIShipment>();
                _container.RegisterType<IModuleLogger, Models.Logger>();

                _container.RegisterType<IDropProvider, FileDropProvider>("folder drop provider");

                _container.RegisterType<IDropProvider, SeeburgerProvider>("Seeburger Provider");

                _container.RegisterType<BusinessObjects.Services.IDropProvider, PriravikNetProvider>("PriraVik Net Provider");

                _container.RegisterType<ITNTConfigurationItem, DefaultLanguage>("PELVAVIO_20200526_ASN_DefaultLanguage");
                _container.RegisterType<ITNTConfigurationItem, DefaultLocale>("PELVAVIO_20200526_ASN_DefaultLocale");
                
            }
            catch (Exception ex)
            {
                // Any registration error is caught and only its message is read, so Initialize
                // never throws and registrations made before the failure stay in place.
                var err = ex.Message;
            }
        }

        /// <summary>
        /// Constant identifier returned for the module; the display name repeats the name given in
        /// the Module attribute.
        /// </summary>
        public string ModuleUniqueGUID { get { return "5f4f11b9-04ed-4c08-a98b-74d06c075b20"; } }
        public string SettingPath { get { return Paths.SettingsPath; } }
        public string ModuleDisplayName { get { return "PELVAVIO Upload"; } }

        #endregion
    }
}

/*
 * Prism module whose Initialize registers the EDI provider, the module logger, three named drop
 * providers and two named configuration items in the shared Unity container. The constructor
 * resolves the logger and event aggregator from that same container. It also exposes fixed
 * identity strings and the settings path to the host. Registrations run in sequence, so an
 * exception stops the ones after it and is caught inside Initialize.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using Unity;
using System.Windows;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.EDI.ConfigurationItems;
using PELVAVIO.Shipping.EDI.Models;
using PELVAVIO.Shipping.EDI.Services;

namespace PELVAVIO.Shipping.EDI
{
    /// <summary>
    /// The ModuleName value is the name under which Prism's module catalog knows this module.
    /// </summary>
    [Module(ModuleName = "PELVAVIO Upload")]
    public class ModuleBootstrapper : IBaseModuleNonGraphic
    {
        private IUnityContainer _container;

        private ILogger _logger;
        private IEventAggregator _eventAggregator;

        public ModuleBootstrapper(IUnityContainer container)
        {
            _container = container;
            _logger = container.Resolve<ILogger>();

            _eventAggregator = _container.Resolve<IEventAggregator>();
        }

        /// <summary>
        /// Left empty, so this module registers no security entries.
        /// </summary>
        public void RegisterModuleSecurity()
        {
        }

        public void Initialize()
        {
            try
            {
                _container.RegisterType<IEDIProvider, EDIShipment>();
                _container.RegisterType<IModuleLogger, Logger>();
                // The three drop providers share one interface and differ only by registration
                // name; Unity's ResolveAll returns named registrations, while an unnamed
                // Resolve<IDropProvider> would not pick any of them.
                _container.RegisterType<IDropProvider, FileDropProvider>("folder drop provider");
                _container.RegisterType<IDropProvider, SeeburgerProvider>("Seeburger Provider");
                _container.RegisterType<IDropProvider, PriravikNetProvider>("PriraVik Net Provider");
                //added Configuration Items
                _container.RegisterType<ITNTConfigurationItem, DefaultLanguage>("PELVAVIO_20200526_ASN_DefaultLanguage");
                // The registration names act as the keys under which these configuration items are
                // looked up.
                _container.RegisterType<ITNTConfigurationItem, DefaultLocale>("PELVAVIO_20200526_ASN_DefaultLocale");

            }
            catch (System.Exception ex)
            {
                // The exception message is only stored in a local, so registration errors end
                // here.
                var message = ex.Message;
            }
        }

        public string ModuleUniqueGUID
        {
            // Fixed GUID that identifies this module to the host.
            get { return "5f4f11b9-04ed-4c08-a98b-74d06c075b20"; }
        }

        public string SettingPath
        {
            get { return Paths.SettingsPath; }
        }

        public string ModuleDisplayName
        {
            get { return "PELVAVIO Upload"; }
        }
    }
}

/*
 * Registers this module's web service implementations in the Unity container when Prism
 * initializes the module. The constructor keeps the container, and Initialize maps three
 * interfaces to their concrete classes. The express and pricing managers are registered with
 * Unity's default transient lifetime, so each resolve builds a new instance. The shipment process
 * logger is registered as one shared instance.
 */
using System;
using Microsoft.Practices.Prism.Modularity;
using Unity;
using Unity.Lifetime;
using PriraVik.Client.Infrastructure;
using PELVAVIO.WebServices.Rate;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PELVAVIO.WebServices
{
    [Module(ModuleName = "PELVAVIO WebServices")]
    public class ModuleBootstrapper : IBaseModuleNonGraphic, IModule
    {
        private IUnityContainer _container;
        public string ModuleUniqueGUID { get { return "7e6d8911-a224-42be-aed8-ed6777d30dc6"; } }
        public string SettingPath { get { return Paths.SettingsPath; } }
        public string ModuleDisplayName { get { return "PELVAVIO WebServices"; } }

        /// <summary>
        /// Stores the container that Initialize later registers types into.
        /// </summary>
        public ModuleBootstrapper(IUnityContainer container)
        {
            _container = container;
        }

        public void RegisterModuleSecurity() { }

        /// <summary>
        /// Load API Managers into Unity Continer
        /// </summary>
        public void Initialize()
        {
            try
            {
                _container.RegisterType<ITNTExpressAPIManager, PELVAVIOExpressAPIManager>();
                _container.RegisterType<ITNTPricingAPIManager, PELVAVIOPricingClient>();
                // ContainerControlledLifetimeManager makes the container hand back the same
                // logging instance for every resolve of this interface.
                _container.RegisterType<ITNTShipmentProcessLogging, PELVAVIOShipmentProcessLogging>(new ContainerControlledLifetimeManager());
            }
            catch(Exception ex)
            {
                string message = ex.Message;
            }
        }
    }
}

using System;
using Microsoft.Practices.Prism.Modularity;
using Unity;
using PriraVik.Client.Infrastructure;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PELVAVIO.Shipping.ShipmentValidation.Services;

namespace PELVAVIO.Shipping.ShipmentValidation
{
    /// <summary>
    /// Registers ShipmentValidation for ITNTShipmentValidation, which the shipping screen (052) and
    /// the batch provider (113) resolve. Validation itself resolves what it needs when it is built.
    /// </summary>
    [Module(ModuleName = "PELVAVIO Shipment Validation")]
    public class ModuleBootstrapper : IBaseModuleNonGraphic, IModule
    {
        private IUnityContainer _container;

        public ModuleBootstrapper(IUnityContainer container)
        {
            _container = container;
        }

        public void RegisterModuleSecurity()
        {
        }

        public void Initialize()
        {
            try
            {
                _container.RegisterType<ITNTShipmentValidation, Services.ShipmentValidation>();
            }
            catch (Exception)
            {
            }
        }

        public string ModuleUniqueGUID { get { return "f5440c52-3ba2-4de5-bbde-b74bbb9defd0"; } }

        public string SettingPath { get { return Paths.SettingsPath; } }

        public string ModuleDisplayName { get { return "PELVAVIO Shipment Validation"; } }
    }
}

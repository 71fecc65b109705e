/*
 * Registers this print module's services in the shared Unity container: the print manager, two
 * named configuration options, a shipment process logger and an XPS test type. Prism calls
 * Initialize once when it loads the module, and the print manager resolves these registrations
 * later.
 */
namespace PELVAVIO.Print
{
    using PriraVik.Client.Infrastructure;
    using Microsoft.Practices.Prism.Modularity;
    using Unity;
    using PELVAVIO.Print.Configuration;
    using PELVAVIO.Shipping.BusinessObjects.Services;
    using Unity.Lifetime;

    [Module(ModuleName = "PELVAVIO Print DLL")]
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
            // Any exception during registration is caught and discarded. Registrations after the
            // one that failed are then never made.
            try
            {
                _container.RegisterType<ITNTPrintManager, PELVAVIOPrintManager>();
                // The two configuration item registrations carry names so that both can exist
                // under one interface. PELVAVIOPrintManager enumerates them with ResolveAll.
                _container.RegisterType<ITNTConfigurationItem, UseNewTemplateOption>("Use New Template");
                _container.RegisterType<ITNTConfigurationItem, SaveTemplateFileOption>("Save Template File");
                // The container-controlled lifetime keeps a single logger instance per container,
                // so every print manager shares it. The other types here get a new instance on
                // each resolve.
                _container.RegisterType<ITNTShipmentProcessLogging,PELVAVIOShipmentProcessLogging>(new ContainerControlledLifetimeManager());
                _container.RegisterType<IXPSTesting, XPS.Test>();
             }
            catch (System.Exception)
            {
            }
        }

        public string ModuleUniqueGUID { get { return "fbb3f598-063a-4392-bf26-65294594d487"; } }

        public string SettingPath { get { return Paths.SettingsPath; } }

        public string ModuleDisplayName { get { return "PELVAVIO Print DLL"; } }
    }
}

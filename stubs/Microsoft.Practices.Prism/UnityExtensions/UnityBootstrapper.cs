// Stand-in for Prism 4's UnityBootstrapper, written from this program's bootstrappers, which
// override its steps: Run builds the logger, the module catalog, the container, the shell, and
// initializes the modules, in that order.
using System;
using System.Collections.Generic;
using System.Windows;
using CommonServiceLocator;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Unity.Lifetime;

namespace Microsoft.Practices.Prism.UnityExtensions
{
    public abstract class UnityBootstrapper
    {
        private bool _useDefaultConfiguration = true;

        protected ILoggerFacade Logger { get; set; }

        protected IModuleCatalog ModuleCatalog { get; set; }

        public IUnityContainer Container { get; protected set; }

        protected DependencyObject Shell { get; set; }

        public void Run()
        {
            Run(true);
        }

        /// <summary>
        /// The steps in order: CreateLogger, CreateModuleCatalog, ConfigureModuleCatalog,
        /// CreateContainer, ConfigureContainer, ConfigureServiceLocator,
        /// ConfigureRegionAdapterMappings, CreateShell (then, for a shell, its region manager and
        /// InitializeShell), and InitializeModules when a module manager is registered. Without the
        /// default configuration, ConfigureContainer registers only the logger and the catalog.
        /// </summary>
        public virtual void Run(bool runWithDefaultConfiguration)
        {
            _useDefaultConfiguration = runWithDefaultConfiguration;

            Logger = CreateLogger();
            if (Logger == null)
                throw new InvalidOperationException("CreateLogger returned no logger.");
            Logger.Log("Bootstrapper: logger created.", Category.Debug, Priority.Low);

            ModuleCatalog = CreateModuleCatalog();
            if (ModuleCatalog == null)
                throw new InvalidOperationException("CreateModuleCatalog returned no module catalog.");
            ConfigureModuleCatalog();

            Container = CreateContainer();
            if (Container == null)
                throw new InvalidOperationException("CreateContainer returned no container.");
            ConfigureContainer();
            ConfigureServiceLocator();
            ConfigureRegionAdapterMappings();

            Logger.Log("Bootstrapper: creating the shell.", Category.Debug, Priority.Low);
            Shell = CreateShell();
            if (Shell != null)
            {
                RegionManager.SetRegionManager(Shell, Container.Resolve<IRegionManager>());
                RegionManager.UpdateRegions();
                InitializeShell();
            }

            if (Container.IsRegistered<IModuleManager>())
            {
                Logger.Log("Bootstrapper: initializing modules.", Category.Debug, Priority.Low);
                InitializeModules();
            }
            Logger.Log("Bootstrapper: run completed.", Category.Debug, Priority.Low);
        }

        protected virtual ILoggerFacade CreateLogger()
        {
            return new TextLogger();
        }

        protected virtual IModuleCatalog CreateModuleCatalog()
        {
            return new ModuleCatalog();
        }

        protected virtual void ConfigureModuleCatalog()
        {
        }

        protected virtual IUnityContainer CreateContainer()
        {
            return new UnityContainer();
        }

        /// <summary>
        /// Registers the logger and the catalog, and by default (each as one shared instance,
        /// unless already registered) the service locator, module initializer and manager, event
        /// aggregator, region manager and the region parts.
        /// </summary>
        protected virtual void ConfigureContainer()
        {
            Container.RegisterInstance<ILoggerFacade>(Logger);
            Container.RegisterInstance<IModuleCatalog>(ModuleCatalog);
            if (!_useDefaultConfiguration)
                return;
            RegisterTypeIfMissing(typeof(IServiceLocator), typeof(UnityServiceLocatorAdapter));
            RegisterTypeIfMissing(typeof(IModuleInitializer), typeof(ModuleInitializer));
            RegisterTypeIfMissing(typeof(IModuleManager), typeof(ModuleManager));
            RegisterTypeIfMissing(typeof(IEventAggregator), typeof(EventAggregator));
            RegisterTypeIfMissing(typeof(IRegionManager), typeof(RegionManager));
            RegisterTypeIfMissing(typeof(IRegionViewRegistry), typeof(RegionViewRegistry));
            RegisterTypeIfMissing(typeof(IRegionBehaviorFactory), typeof(RegionBehaviorFactory));
            RegisterTypeIfMissing(typeof(RegionAdapterMappings), typeof(RegionAdapterMappings));
        }

        protected virtual void ConfigureServiceLocator()
        {
            IServiceLocator locator = Container.Resolve<IServiceLocator>();
            ServiceLocator.SetLocatorProvider(() => locator);
        }

        /// <summary>The container's mappings; an override adds its own adapters to them.</summary>
        protected virtual RegionAdapterMappings ConfigureRegionAdapterMappings()
        {
            return Container.Resolve<RegionAdapterMappings>();
        }

        protected abstract DependencyObject CreateShell();

        protected virtual void InitializeShell()
        {
        }

        protected virtual void InitializeModules()
        {
            Container.Resolve<IModuleManager>().Run();
        }

        private void RegisterTypeIfMissing(Type fromType, Type toType)
        {
            if (Container.IsRegistered(fromType))
                Logger.Log("Bootstrapper: " + fromType.Name + " is already registered; the default is skipped.", Category.Debug, Priority.Low);
            else
                Container.RegisterType(fromType, toType, new ContainerControlledLifetimeManager());
        }
    }

    /// <summary>The service locator over the Unity container.</summary>
    internal class UnityServiceLocatorAdapter : ServiceLocatorImplBase
    {
        private readonly IUnityContainer _container;

        public UnityServiceLocatorAdapter(IUnityContainer container)
        {
            _container = container;
        }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            return _container.Resolve(serviceType, key);
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            return _container.ResolveAll(serviceType);
        }
    }
}

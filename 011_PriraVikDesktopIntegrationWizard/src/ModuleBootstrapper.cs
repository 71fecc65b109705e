/*
 * Prism module that wires the wizard's pickup integration into the Unity container when Initialize
 * runs. RegisterViewsAndServices registers each wizard event type under its event ID, plus the two
 * quick-create types and the link implementation as a single container-owned IWizard. It then
 * lists the events through RegisterEvents, registers the shared before-object service as a single
 * instance, and registers the module's secured menu item. The remaining members supply the
 * module's identity, display name, icon, settings path and log names.
 */
using PriraVik.BusinessObjects.Pickup.Integration;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.Wizard.PickupsInteraction.Events;
using PriraVik.Desktop.Integration.Wizard.PickupsInteraction.QuickCreateEvents;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Unity.Lifetime;
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;

namespace PriraVik.Desktop.Integration.Wizard.PickupsInteraction
{
    /// <summary>
    /// ModuleDependency makes Prism load the named pickups business object module before this one.
    /// </summary>
    [Module(ModuleName = "Pickups Link Interactions")]
    [ModuleDependency("Pickups Business Object")]
    public class ModuleBootstrapper : IBaseModule
    {
        private IUnityContainer _container;
        private IRegionManager _regionManager;
        private IApplicationMenuRegistry _menus;
        private ILogger _logger;
        private ISecuritySecuredItemRegistry _securityRegistry;

        /// <summary>
        /// Module bootstrapper constructor
        /// </summary>
        /// <param name="container"></param>
        /// <param name="regionManager"></param>
        /// <param name="logger"></param>
        /// <param name="menuRegistry"></param>
        /// <param name="securityRegistry"></param>
        public ModuleBootstrapper(IUnityContainer container, IRegionManager regionManager, IApplicationMenuRegistry menuRegistry, ILogger logger, ISecuritySecuredItemRegistry securityRegistry)
        {
            _container = container;
            _regionManager = regionManager;
            _menus = menuRegistry;
            _logger = logger;
            _securityRegistry = securityRegistry;
        }

        /// <summary>
        /// Returns this module's unique GUID identifier
        /// </summary>
        public string ModuleUniqueGUID
        {
            get
            {
                return "3BDEF3F2-A10B-4E38-8B4C-3A8183F2B971";
            }
        }

        /// <summary>
        /// Generates the security items for this module
        /// </summary>
        public void RegisterModuleSecurity()
        {
            // A single secured item: the module menu entry built from the Models.Security.Menu
            // name and key.
            List<SecuredItem> list = new List<SecuredItem>();
            list.Add(BaseSecurityItem.CreateModule(Models.Security.Menu.Name, Models.Security.Menu.Key));
            _securityRegistry.RegisterSecureItem(list);
        }

        /// <summary>
        /// Returns an image that will appear on a command
        /// </summary>
        public BitmapFrame MenuDisplayImage
        {
            get
            {
                string assem = System.Reflection.Assembly.GetExecutingAssembly().FullName;
                string path = "Views/Images/Icon.png";
                Uri uri = new Uri("pack://application:,,,/" + assem + ";component/" + path, UriKind.RelativeOrAbsolute);
                return BitmapFrame.Create(uri);
            }
        }

        /// <summary>
        /// Returns a string of the Module's display name
        /// </summary>
        public string ModuleDisplayName
        {
            get
            {
                return "Pickups Link Interactions";
            }
        }

        /// <summary>
        /// Returns a string path indicating the settings path
        /// </summary>
        public string SettingPath
        {
            get
            {
                return Paths.SettingsPath;
            }
        }

        /// <summary>
        /// Returns a string array containing the module's log names
        /// </summary>
        public string[] LogNames
        {
            get
            {
                return new string[] { "Pickups Link Interactions" };
            }
        }

        /// <summary>
        /// Registers the wizard events and services
        /// </summary>
        protected void RegisterViewsAndServices()
        {
            // Any exception stops the remaining registrations and is swallowed, so Initialize
            // returns normally with the module only partly registered.
            try
            {
                // Named registrations: the name is the event ID, so an IEvent can be resolved by
                // the ID a hook passes to ProcessEvent. Each name must match the ID in
                // LinkIntegrationImplementation and RegisterEvents.
                _container.RegisterType<IEvent, BeforeCreatePickup>("BEFORE_CREATE_PICKUP_20150724");
                // Registered under the ID the after-create hook raises and RegisterEvents lists.
                _container.RegisterType<IEvent, AfterCreatePickup>("PICKUP_AFTER_CREATE_20150908");
                _container.RegisterType<IEvent, BeforeCancelPickup>("BEFORE_CANCEL_PICKUP_20150724");
                _container.RegisterType<IEvent, AfterCancelPickup>("PICKUPS_AFTER_CANCEL_PICKUP_20150724");
                _container.RegisterType<IEvent, BeforePickupAvailability>("BEFORE_PICKUP_AVAILABILITY_20150724");
                _container.RegisterType<IEvent, AfterPickupAvailability>("AFter_PICKUP_AVAILABILITY_20150724");
                _container.RegisterType<IEvent, BeforeBatch>("PICKUPS_BEFORE_BATCH_20150724");
                _container.RegisterType<IEvent, AfterBatch>("PICKUPS_AFTER_BATCH_20150724");
                _container.RegisterType<IEvent, BeforeClearScreen>("PICKUPS_BEFORE_CLEAR_SCREEN_20150724");
                _container.RegisterType<IEvent, AfterClearPickupScreen>("PICKUPS_AFTER_CLEAR_PICKUPS_SCREEN_20150724");
                _container.RegisterType<IEvent, BeforePickupTakenFromScreen>("before_pickup_taken_from_screen");
                // Quick-create types are registered under their own interface and are not listed
                // by RegisterEvents.
                _container.RegisterType<IEventQuickCreate, PickupImport>("20150902_quick_pickup_import");
                _container.RegisterType<IEventQuickCreate, PickupsExport>("20150902_quick_pickup_export");
                // A container-controlled lifetime makes one LinkIntegrationImplementation shared
                // by every IWizard resolution; the Resolve just after this creates that instance
                // now.
                _container.RegisterType<IWizard, LinkIntegrationImplementation>(new ContainerControlledLifetimeManager());
                IWizard wiz = _container.Resolve<IWizard>();
                // Needs IIntegrationWizardEventCollection already registered. If this throws, the
                // catch skips the before-object service, backup and security steps.
                RegisterEvents.Register(_container);
                // A single instance, so the hooks and any code reacting to ProcessEvent share one
                // Proceed and one ReceivedObject.
                _container.RegisterType<IIntegrationWizardBeforeObjectService, IntegrationWizardBeforeObjectService>(new ContainerControlledLifetimeManager());
                IIntegrationWizardBeforeObjectService svgBeforeObj = _container.Resolve<IIntegrationWizardBeforeObjectService>();
                RegisterBackup();
                RegisterModuleSecurity();
            }
            catch (Exception ex)
            {

            }
        }

        private void RegisterBackup()
        {
        }

        /// <summary>
        /// Initializes the module
        /// </summary>
        public void Initialize()
        {
            // All registration happens here, when Prism initializes the module.
            RegisterViewsAndServices();
        }
    }
}

/*
 * Plugs shipment tracking into the host application as a Prism module. The host constructs it with
 * the container, region manager, menu registry, logger and security registry, then calls
 * Initialize, which does all registration in one pass. That pass maps view and view-model
 * interfaces in the Unity container, builds the single track-event handler, adds the same Track
 * menu entry under two menu types, registers the module as a secured item, and subscribes to
 * package-track requests. This module's own handler answers every such request by publishing a
 * "Tracking Not Enabled" message.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Tracking.Models.Security;
using Unity.Lifetime;
using PriraVik.Desktop.Tracking.ViewModels;
using PriraVik.Desktop.Tracking.Views;
using PriraVik.Tracking.BusinessObjects;

namespace PriraVik.Desktop.Tracking
{
    /// <summary>
    /// Module responsible for shipment tracking
    /// </summary>
    [Module(ModuleName = "Tracking")]
    public class DesktopTrackingModule : IBaseModule, IModule
    {
        private IUnityContainer _container;
        private IRegionManager _regionManager;
        private IApplicationMenuRegistry _menus;
        private ILogger _logger;
        private ISecuritySecuredItemRegistry _securityRegistry; 

        /// <summary>
        /// Only stores the injected services. Nothing is registered until Initialize runs, so every
        /// field is set before any registration method reads it.
        /// </summary>
        public DesktopTrackingModule(IUnityContainer container, IRegionManager regionManager,
           IApplicationMenuRegistry menuRegistry, ILogger logger, ISecuritySecuredItemRegistry securityRegistry)
        {
            this._container = container;
            this._regionManager = regionManager;
            this._menus = menuRegistry;
            this._logger = logger;
            this._securityRegistry = securityRegistry;
        }

        public string ModuleUniqueGUID { get { return "D9D170B1-80CC-4A2E-988C-29CAAA249F43"; } }

        public void RegisterModuleSecurity()
        {
            // The only secured item is the module itself, built from the menu's name and key and
            // passed to the registry as a one-element list.
            List<SecuredItem> securityItems = new List<SecuredItem>();
            securityItems.Add(BaseSecurityItem.CreateModule(Menu.Name, Menu.Key));
           
            _securityRegistry.RegisterSecureItem(securityItems);
        }

        /// <summary>
        /// Build a BitmapFrame for the menu item.  
        /// Get the executing assembly fullname,
        /// Build the relative resource path inside the assembly,
        /// Build the pack Uri through which the image is accessed,
        /// Build a BitmapFrame that references this relative resource in the assembly.
        /// </summary>
        public BitmapFrame MenuDisplayImage
        {
            // Builds a new BitmapFrame on every read. RegisterViewsAndServices reads it twice, so
            // each of the two menu entries gets its own frame.
            get
            {
                string assemblyName = Assembly.GetExecutingAssembly().FullName;
                string resource = @"Views/Images/TrackingIcon.png";
                Uri uri = new Uri("pack://application:,,,/" + assemblyName + ";component/" + resource, UriKind.RelativeOrAbsolute); 
                BitmapFrame frame = BitmapFrame.Create(uri);
                return frame;
            }
        }

        public string ModuleDisplayName
        {
            get
            {
                return "Tracking";
            }
        }

        public string SettingPath
        {
            get
            {
                // Delegates to the shared Paths setting, so the module has no settings location of
                // its own.
                return Paths.SettingsPath;
            }
        }

        /// <summary>
        /// Full names for all the logs this module will have
        /// </summary>
        public string[] LogNames
        {
            get
            {
                return new string[] { "Tracking" };
            }
        }

        protected void RegisterViewsAndServices()
        {
            // A named registration: it resolves by this exact name and is not replaced by other
            // named registrations of IModuleProfileItems.
            _container.RegisterType<IModuleProfileItems, MyUserProfile>("Traking_20160615");
            // These registrations have no lifetime manager, so each resolve creates a fresh view
            // or view model.
            _container.RegisterType<IFreightDocumentsPopupViewModel, FreightDocumentsPopupViewModel>();
            _container.RegisterType<IFreightDocumentsPopupView, FreightDocumentsPopupView>();
            _container.RegisterType<ITNTPopupViewModel, PELVAVIOPopupViewModel>();
            _container.RegisterType<ITNTPopupView, PELVAVIOPopupView>();
            _container.RegisterType<ITNTTrackingSinglePopupViewModel, PELVAVIOTrackingSinglePopupViewModel>();
            _container.RegisterType<ITNTTrackingSinglePopupView, PELVAVIOTrackingSinglePopupView>();
            _container.RegisterType<IChooseDownloadPopupViewModel, ChooseDownloadPopupViewModel>();
            _container.RegisterType<IChooseDownloadPopupView, ChooseDownloadPopupView>();
            _container.RegisterType<ITrackingViewModel, TrackingViewModel>();
            _container.RegisterType<ITrackingView, TrackingView>();
            _container.RegisterType<ITrackingSingleViewModel, TrackingSingleViewModel>();
            _container.RegisterType<ITrackSingleView, TrackSingleView>();
            _container.RegisterType<ISPODDisplayViewModel, SPODDisplayViewModel>();
            _container.RegisterType<ISPODView, SPODView>();
            _container.RegisterType<IShipAlertViewModel, ShipAlertViewModel>();
            _container.RegisterType<IShipAlertView, ShipAlertView>();
            // ContainerControlledLifetimeManager keeps a single instance in the container.
            // Resolving it right away forces that instance to be built during initialization
            // instead of on first request.
            _container.RegisterType<IHandleTrackEvent, HandleTrackEvent>(new ContainerControlledLifetimeManager());
            _container.Resolve<IHandleTrackEvent>();

            // The same entry is registered twice, once as MenuType.Navigation and once as
            // MenuType.Transit. Both entries point at TrackingViewModel with the same key and
            // icon.
            _menus.RegisterMenuItem("Track", 
                                    "Tracking", 
                                    typeof(TrackingViewModel), 
                                    Menu.Key, 
                                    MenuType.Navigation, 
                                    MenuDisplayImage);
            _menus.RegisterMenuItem("Track", 
                                    "Tracking", 
                                    typeof(TrackingViewModel), 
                                    Menu.Key, 
                                    MenuType.Transit, 
                                    MenuDisplayImage);

            // Runs after the menu items exist. RegisterModuleSecurity reuses the same menu key for
            // the secured module item.
            RegisterBackup();
            RegisterModuleSecurity();
            HandleTrackingEvent();
            RegisterProductCode();
        }

        private void RegisterProductCode()
        {
        }
        private void HandleTrackingEvent()
        {
            // If no aggregator is resolved, the subscription is skipped and track requests get no
            // reply from this module.
            IEventAggregator eventAggregator = _container.Resolve<IEventAggregator>();
            if (eventAggregator != null)
            {
                // Each TrackPackageRequested publication calls Track with the published arguments.
                eventAggregator.GetEvent<TrackPackageRequested>().Subscribe(Track);
            }
        }
        /// <summary>
        /// display dummy message
        /// </summary>
        /// <param name="t"></param>
        private void Track(TrackShipmentEventArgs t)
        {
            // The arguments are ignored. Every request ends in the same message, published on
            // DisplayMessageEvent for whatever displays messages.
            IEventAggregator eventAggregator = _container.Resolve<IEventAggregator>();
            if (eventAggregator != null)
            {
                Message message = new Message();
                message.MessageContents = "Tracking Not Enabled";
                eventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
            }
        }

        private void RegisterBackup()
        {
        }

        /// <summary>
        /// Prism's entry point for the module. All registration work happens inside this single
        /// call.
        /// </summary>
        public void Initialize()
        {
            RegisterViewsAndServices();
        }
    }
}

/*
 * Registers the Pickups module with the Prism and Unity host. The constructor stores the injected
 * container, region manager, menu registry, logger and security registry, and Initialize then runs
 * a single registration pass. That pass maps view and view-model interfaces to their classes and
 * adds a menu entry with an icon. It also creates the LTL pickup singleton and records security
 * items, a product code and integration batches. The module GUID string is written out in three
 * places.
 */
using PriraVik.Desktop.Pickups.Interfaces;
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Unity.Lifetime;
using System.Reflection;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Pickups.ViewModels;
using PriraVik.Desktop.Pickups.Views;
using PriraVik.Desktop.Pickups.AsyncOperations;
using PriraVik.Pickups.Integration;
using PriraVik.Desktop.Pickups.Models;
using PriraVik.Desktop.Pickups.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;

namespace PriraVik.Desktop.Pickups
{
    [Module(ModuleName = "Pickups")]
    public class ModuleBootstrapper : IBaseModule
    {
        private IUnityContainer _container;
        private IRegionManager _regionManager;
        private IApplicationMenuRegistry _menus;
        private ILogger _logger;
        private ISecuritySecuredItemRegistry _securityRegistry;

        public ModuleBootstrapper(IUnityContainer container,
                                    IRegionManager regionManager,
                                    IApplicationMenuRegistry menuRegistry,
                                    ILogger logger,
                                    ISecuritySecuredItemRegistry securityRegistry)
        {
            _container = container;
            _regionManager = regionManager;
            _menus = menuRegistry;
            _logger = logger;
            _securityRegistry = securityRegistry;
        }

        /// <summary>
        /// The same string is used as the registration name and as ModuleUniqueID in
        /// RegisterProductCode, so keep all three copies identical.
        /// </summary>
        public string ModuleUniqueGUID => "d4229764-867d-4933-a012-618e6daa5704";

         // Add Product Code for the Transaction Log
        void RegisterProductCode()
        {
            var pickupSolutionType = new ProductCodeSolutionType();
            pickupSolutionType.ModuleName = "Pickups";
            pickupSolutionType.ModuleUniqueID = "d4229764-867d-4933-a012-618e6daa5704";
            pickupSolutionType.SolutionIdentifier = "AUT";
            pickupSolutionType.ThreeDigitSolutionIdentifierUsed = true;
            // This is a named, container-controlled registration. Resolving
            // IProductCodeSolutionType under the GUID name returns this one object, and
            // registrations under other names stay separate.
            _container.RegisterInstance<IProductCodeSolutionType>("d4229764-867d-4933-a012-618e6daa5704", pickupSolutionType, new ContainerControlledLifetimeManager());
        }

        public void RegisterModuleSecurity()
        {
            // The module item shares Menu.Key with the menu entry registered in
            // RegisterViewsAndServices. Import and Export are added as boolean items, and all
            // three are passed to the registry in one call.
            var list = new List<SecuredItem>();
            list.Add(BaseSecurityItem.CreateModule(Models.Security.Menu.Name, Models.Security.Menu.Key));
            list.Add(BaseSecurityItem.CreateBoolean(Models.Security.Import.Name, Models.Security.Import.Key));
            list.Add(BaseSecurityItem.CreateBoolean(Models.Security.Export.Name, Models.Security.Export.Key));
            _securityRegistry.RegisterSecureItem(list);
        }

        public BitmapFrame MenuDisplayImage
        {
            get
            {
                // Modules are a physically separate module from Views so can't just use /Views to find the Icon out
                string path = Assembly.GetExecutingAssembly().FullName;
                const string end = @"Views/Images/Icon.png";
                string combined = $"pack://application:,,,/{path};component/{end}";
                Uri uriSource = new Uri(combined, UriKind.RelativeOrAbsolute);
                return BitmapFrame.Create(uriSource);
            }
        }

        public string ModuleDisplayName => "Pickups";

        public string SettingPath => Paths.SettingsPath;

        public string[] LogNames => new[] { "Pickups" };

        /// <summary>
        /// Runs once from Initialize. A registration with no lifetime manager gives a new instance
        /// on each resolve. The profile items are registered under a name, so they sit beside other
        /// IModuleProfileItems registrations instead of replacing the default one.
        /// </summary>
        protected void RegisterViewsAndServices()
        {
            // Register our Profile Name with the Profile Service
            _container.RegisterType<IModuleProfileItems, ShippingProfileItems>("PckPrflName_20150909");
            _container.RegisterType<IPickupViewModel, PickupViewModel>();
            _container.RegisterType<IPickupView, PickupView>();
            _container.RegisterType<ICancelPickupReasonPopupViewModel, CancelPickupReasonPopupViewModel>();
            _container.RegisterType<ICancelPickupReasonPopupView, CancelPickupReasonPopupView>();
            // Links the Pickups menu entry to PickupViewModel and to the Menu.Key security key;
            // MenuDisplayImage is evaluated here to supply the icon.
            _menus.RegisterMenuItem("Pickups", "Pickups", typeof(PickupViewModel), PriraVik.Desktop.Pickups.Models.Security.Menu.Key,MenuType.Module, MenuDisplayImage);
            _container.RegisterType<IAvailablePickupsPopupPopupViewModel, AvailablePickupsPopupPopupViewModel>();
            _container.RegisterType<IAvailablePickupsPopupPopupView, AvailablePickupsPopupPopupView>();

            _container.RegisterType<IConfirmMultipleDeletePopupViewModel, ConfirmMultipleDeletePopupViewModel>();
            _container.RegisterType<IConfirmMultipleDeletePopupView, ConfirmMultipleDeletePopupView>();

            _container.RegisterType<ILoadBatchesAsyncOperation, LoadBatchesAsyncOperation>();
            // ContainerControlledLifetimeManager keeps one instance per container, so every
            // resolve of this interface and of the next one shares a single object.
            _container.RegisterType<IPickupsIntegrationInteractions, PickupsIntergrationInteractions>(new ContainerControlledLifetimeManager());
            _container.RegisterType<ICreateLTLPickupFromShipping, CreateLTLPickupFromShipping>(new ContainerControlledLifetimeManager());
            // Resolving right after registration constructs the singleton during module
            // initialization rather than on first use. The registration above must come first,
            // because Unity cannot construct an interface that has no mapping.
            _container.Resolve<ICreateLTLPickupFromShipping>();
            RegisterBackup();
            RegisterModuleSecurity();
            RegisterProductCode();
            RegisterIntegrationBatch.Register(_container);
        }

        private void RegisterBackup()
        {
        }


        /// <summary>
        /// Prism's module entry point; all registration work happens here, after the constructor
        /// has stored its dependencies.
        /// </summary>
        public void Initialize()
        {
            RegisterViewsAndServices();
        }
    }
}

/*
 * Prism module that, on Initialize, registers the shipping batch auto-process action, its popup
 * view and view model, and a shared auto-process flag in the Unity container, then registers the
 * module's menu security item. The remaining members report module metadata (identifier, display
 * name, icon, settings path, log names). Initialize is the only entry point shown that runs the
 * registration chain.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Media.Imaging;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.GUI.Interface;
using PriraVik.Desktop.Integration.GUI.Service;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using PELVAVIO.Shipping.IntegrationInteraction.Models;
using PELVAVIO.Shipping.IntegrationInteraction.Actions;
using PELVAVIO.Shipping.IntegrationInteraction.Views;
using PELVAVIO.Shipping.IntegrationInteraction.ViewModels;
using IContainer = Unity.IUnityContainer;
using Unity.Lifetime;

namespace PELVAVIO.Shipping.IntegrationInteraction
{
    [Module(ModuleName = "PELVAVIO.Shipping.IntegrationInteraction")]
    public class ModuleBootstrapper : IBaseModule, IModule
    {
        #region Fields

        private IContainer _container;
        private IRegionManager _regionManager;
        private IApplicationMenuRegistry _menus;
        private ILogger _logger;
        private ISecuritySecuredItemRegistry _securityRegistry;

        #endregion

        #region Constructors

        /// <summary>
        /// Unity supplies every dependency here; the fields keep them for the registration calls
        /// that Initialize triggers later.
        /// </summary>
        public ModuleBootstrapper(
            IContainer container,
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

        #endregion

        #region IBaseModule Members

        public string ModuleUniqueGUID
        {
            get { return "b47ee55b-b85e-4d57-aca8-b2e6e21a6a61"; }
        }

        /// <summary>
        /// Registers one secured item for the module menu, using the name and key held in
        /// Models.Security.Menu.
        /// </summary>
        public void RegisterModuleSecurity()
        {
            List<SecuredItem> securedItems = new List<SecuredItem>();
            securedItems.Add(BaseSecurityItem.CreateModule(Models.Security.Menu.Name,
                                            Models.Security.Menu.Key));
            _securityRegistry.RegisterSecureItem(securedItems);
        }

        public BitmapFrame MenuDisplayImage
        {
            get
            {
                string className = Assembly.GetExecutingAssembly().FullName;
                string classImage = "Views/Images/Icon.png";
                Uri icon = new Uri(string.Format("pack://application:,,,/{0};component/{1}", className,classImage), UriKind.RelativeOrAbsolute);
                // Each read of the property creates a new BitmapFrame from the URI.
                return BitmapFrame.Create(icon);
            }
        }

        public string ModuleDisplayName
        {
            get { return "PELVAVIO.Shipping.IntegrationInteraction"; }
        }

        public string SettingPath
        {
            get { return Paths.SettingsPath; }
        }

        public string[] LogNames
        {
            get { return new string[] { "PELVAVIO.Shipping.IntegrationInteraction" }; }
        }

        #endregion

        #region Methods

        protected void RegisterViewsAndServices()
        {
            // The name lets this action be resolved by that key alongside other IAction
            // registrations.
            _container.RegisterType<IAction, AutoProcessShippingBatchAction>("PELVAVIOAutoProcessAction");
            _container.RegisterType<IShippingBatchAutoProcessPopupViewModel, ShippingBatchAutoProcessPopupViewModel>();
            _container.RegisterType<IShippingBatchAutoProcessPopupView, ShippingBatchAutoProcessPopupView>();

            // ContainerControlledLifetimeManager keeps one flag instance per container, so every
            // resolver shares the same state.
            _container.RegisterType<IBatchShippingAutoProcessFlag, BatchShippingAutoProcessFlag>(new ContainerControlledLifetimeManager());
            
            // Resolving right away creates the singleton flag during module initialization instead
            // of on first use.
            _container.Resolve<IBatchShippingAutoProcessFlag>();
            RegisterBackup();

            // Security registration runs after the type registrations.
            RegisterModuleSecurity();
        }

        private void RegisterBackup()
        {
        }


        #endregion

        #region IModule Members

        public void Initialize()
        {
            RegisterViewsAndServices();
        }
        #endregion
    }
}

/*
 * Registers a batch address checker module with the host application. Its constructor only stores
 * injected services. When the host calls Initialize, RegisterViewsAndServices puts the module's
 * action, views, view models, load operation and a shared processing flag into the Unity
 * container. It then adds a tool menu item, a secured item and a product-code record, and finally
 * hands the container to BatchReg. The read-only properties give the host the module's identifier,
 * display name, log names, settings path and menu icon.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.AddressVerification.Batch.ViewModels;
using PriraVik.Desktop.AddressVerification.Batch.Views;
using PriraVik.Desktop.AddressVerification.Batch.Actions;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Unity.Lifetime;
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using PriraVik.Desktop.AddressVerification.Batch.Models;
using System.Reflection;
using PriraVik.Desktop.AddressVerification.Batch.AsyncOperations;
using PriraVik.BusinessObjects.StoreCloseout;

namespace PriraVik.Desktop.AddressVerification.Batch
{
    [Module(ModuleName = "Batch Address Checker")]    
    public class ModuleBootstrapper : IBaseModule
    {
        #region Private Members
        /// <summary>
        /// This container receives every type and instance registration the module makes.
        /// </summary>
        IUnityContainer _container;
        private IRegionManager _regionManager;
        private IApplicationMenuRegistry _menus;
        private ILogger _logger;
        private ISecuritySecuredItemRegistry _securityRegistry;
        #endregion

        public ModuleBootstrapper(IUnityContainer container, IRegionManager regionManager, IApplicationMenuRegistry menuRegistry, ILogger logger, ISecuritySecuredItemRegistry securityRegistry)
        {
            _container = container;
            _regionManager = regionManager;
            _menus = menuRegistry;
            _logger = logger;
            _securityRegistry = securityRegistry;
        }

        /// <summary>
        /// RegisterProductCode names its instance with this same literal, so changing only one of
        /// the two strings breaks the link between them.
        /// </summary>
        public string ModuleUniqueGUID
        {
            get { return "1c881606-2652-40f1-8c4a-7325498ef9f8"; }
        }

        /// <summary>
        /// Builds a one-item list holding a module-level secured item. Its key is the same
        /// Security.Menu.Key given to RegisterMenuItem, which ties the menu entry to that secured
        /// item.
        /// </summary>
        public void RegisterModuleSecurity()
        {
            List<SecuredItem> securedItem = new List<SecuredItem>();

            securedItem.Add(BaseSecurityItem.CreateModule(PriraVik.Desktop.AddressVerification.Batch.Models.Security.Menu.Name, PriraVik.Desktop.AddressVerification.Batch.Models.Security.Menu.Key));
            
            _securityRegistry.RegisterSecureItem(securedItem);
        }

        public BitmapFrame MenuDisplayImage
        {
            get
            {
                string assemblyName = System.Reflection.Assembly.GetExecutingAssembly().FullName;
                string imagepath = "Views/Images/Icon.png";
                string imageResourcePath = "pack://application:,,,/" + assemblyName + ";component/" + imagepath;

                Uri imagesource = new Uri(imageResourcePath, UriKind.RelativeOrAbsolute);

                return BitmapFrame.Create(imagesource);
            }
        }
        
        public string ModuleDisplayName
        {
            get { return "Batch Address Checker"; }
        }
        public string SettingPath
        {
            get { return Paths.SettingsPath; }
        }

        public string[] LogNames
        {
            get { return new[] { "Batch Address Checker" }; }
        }

        /// <summary>
        /// Types registered without a lifetime manager get a new instance on each resolve.
        /// BatchProcessingFlag uses ContainerControlledLifetimeManager, so everything that resolves
        /// it shares one flag. The action is registered under a name so it can sit beside other
        /// IAction registrations. The menu label swaps spaces for newlines, so "Batch Address
        /// Checker" shows on three lines.
        /// </summary>
        protected void RegisterViewsAndServices()
        {
            // Actions
            _container.RegisterType<IAction, AutoProcessShippingBatchAction>("AddressCheckerBatchAction_20150517");

            // View Models
            _container.RegisterType<IAutoBatchSetupPopupViewModel, AutoBatchSetupPopupViewModel>();

            // Views
            _container.RegisterType<IAutoBatchSetupPopupView, AutoBatchSetupPopupView>();

            // Single object instances
            _container.RegisterType<IBatchProcessingFlag, BatchProcessingFlag>(new ContainerControlledLifetimeManager());

            // View Models
            _container.RegisterType<IMainViewModel, MainViewModel>();

            // Views
            _container.RegisterType<IMainView, MainView>();

            // Operations
            _container.RegisterType<ILoadBatchesAsyncOperation, LoadBatchesAsyncOperation>();

            // Registering menu Names/Images
            _menus.RegisterMenuItem(
                "Batch Address Checker".Replace(" ", System.Environment.NewLine),
                "Batch Address Checker", typeof(MainViewModel), PriraVik.Desktop.AddressVerification.Batch.Models.Security.Menu.Key,
                MenuType.Tool, MenuDisplayImage);

            // These calls run after the menu item is registered. The BatchReg calls come last, so
            // they get a container that already holds every registration made above.
            RegisterBackup();
            // Registering Security details
            RegisterModuleSecurity();
            // Registering product detail
            RegisterProductCode();
            // Registering Product SolutionID Instance on Priravik Base Application
            PriraVik.Desktop.AddressVerification.Batch.Models.BatchReg.RegisterBatch(_container);
            PriraVik.Desktop.AddressVerification.Batch.Models.BatchReg.RegisterBatchOptions(_container);
        }

        private void RegisterProductCode()
        {
            // The prebuilt record is registered as a container-controlled instance named by the
            // module ID. It must be resolved by that name, not as the default
            // IProductCodeSolutionType.
            PriraVik.BusinessObjects.ProductCodeSolutionType solutiontype = new PriraVik.BusinessObjects.ProductCodeSolutionType();
            solutiontype.ModuleName = "Batch Address Checker";
            solutiontype.ModuleUniqueID = "1c881606-2652-40f1-8c4a-7325498ef9f8";
            solutiontype.SolutionIdentifier = "ZFH";
            solutiontype.ThreeDigitSolutionIdentifierUsed = true;
            _container.RegisterInstance<IProductCodeSolutionType>("1c881606-2652-40f1-8c4a-7325498ef9f8", solutiontype, new ContainerControlledLifetimeManager());
        }
        private void RegisterBackup()
        {

        }
        #region IModule implementation
        /// <summary>
        /// The module loader calls this entry point, and all of the module's registration happens
        /// here.
        /// </summary>
        public void Initialize()
        {
            RegisterViewsAndServices();
        }
        #endregion
    }
}

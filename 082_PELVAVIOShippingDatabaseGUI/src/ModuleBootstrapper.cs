using System.Collections.Generic;
using System.Reflection;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Languages.Resources;
using System.Windows.Media.Imaging;
using System;
using PELVAVIO.Shipping.Database.GUI.ViewModels;
using PELVAVIO.Shipping.Database.GUI.Views;
using static PELVAVIO.Shipping.Database.GUI.Models.Security;
using PELVAVIO.Shipping.Database.GUI.Services;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Models;

/// <summary>
/// Module for Database GUI
/// </summary>
namespace PELVAVIO.Shipping.Database.GUI
{
    /// <summary>
    /// Prism identifies the module by this name, which matches ModuleDisplayName.
    /// </summary>
    [Module(ModuleName = "PELVAVIO Database GUI")]
    public class ModuleBootstrapper : IBaseModuleNonGraphic
    {
        private IUnityContainer _container;
        private IRegionManager _regionManager;
        private IApplicationMenuRegistry _menus;
        private ILogger _logger;
        private ISecuritySecuredItemRegistry _securityRegistry;

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ModuleBootstrapper(IUnityContainer container, IRegionManager regionManager, IApplicationMenuRegistry menuRegistry, ILogger logger, ISecuritySecuredItemRegistry securityRegistry)
        {
            _container = container;
            _regionManager = regionManager;
            _menus = menuRegistry;
            _logger = logger;
            _securityRegistry = securityRegistry;
        }
        #endregion Constructor

        /// <summary>
        /// Register each view security items
        /// </summary>
        public void RegisterModuleSecurity()
        {
            List<SecuredItem> itemList = new List<SecuredItem>();

            #region Modules

            // Each screen is secured by its Name/Key pair. PELVAVIOArticles.Key is also the key given
            // to the menu item in RegisterViewsAndServices.
            itemList.Add(BaseSecurityItem.CreateModule(PELVAVIOAddresses.Name, PELVAVIOAddresses.Key));
            itemList.Add(BaseSecurityItem.CreateModule(PELVAVIOArticles.Name, PELVAVIOArticles.Key));
            itemList.Add(BaseSecurityItem.CreateModule(Models.Security.PELVAVIOConsignmentNumbers.Name, Models.Security.PELVAVIOConsignmentNumbers.Key));

            #endregion Modules

            // Registers all secured items in one call, so an empty list registers nothing.
            _securityRegistry.RegisterSecureItem(itemList);
        }

        /// <summary>
        /// Register all views and/or services
        /// </summary>
        public void RegisterViewsAndServices()
        {
            // Registrations carry no lifetime manager, so Unity builds a new view or view model on
            // every resolve. Each popup therefore starts with fresh state.
            _container.RegisterType<ITNTAddressEditPopupViewModel, PELVAVIOAddressEditViewModel>();
            _container.RegisterType<ITNTAddressEditView, PELVAVIOAddressEditView>();

            _container.RegisterType<ITNTAddressesViewModel, PELVAVIOAddressesViewModel>();
            _container.RegisterType<ITNTAddressesView, PELVAVIOAddressesView>();

            _container.RegisterType<ITNTArticlesViewModel, PELVAVIOArticlesViewModel>();
            _container.RegisterType<ITNTArticlesView, PELVAVIOArticlesView>();

            _container.RegisterType<ITNTConsignmentNumbersPopupViewModel, PELVAVIOConsignmentNumbersPopupViewModel>();
            _container.RegisterType<ITNTConsignmentNumbersPopupView, PELVAVIOConsignmentNumbersPopupView>();

            _container.RegisterType<ITNTAddressesLookupPopupViewModel, PELVAVIOAddressesLookupPopupViewModel>();
            _container.RegisterType<ITNTAddressesLookupPopupView, PELVAVIOAddressesLookupPopupView>();

            _container.RegisterType<IPurgeDatabasePopupViewModel, PurgeDatabasePopupViewModel>();
            _container.RegisterType<IPurgeDatabasePopupView, PurgeDatabasePopupView>();

            // The Addresses and Articles menu entries use the keys of their secured module items.
            _menus.RegisterMenuItem("PELVAVIO Addresses", "PELVAVIO Addresses", typeof(PELVAVIOAddressesViewModel), PELVAVIOAddresses.Key, MenuType.Figure, null);
            _menus.RegisterMenuItem("PELVAVIO " + Resources.Articles, "PELVAVIO " + Resources.Articles, typeof(PELVAVIOArticlesViewModel), PELVAVIOArticles.Key, MenuType.Figure, null);

            _container.RegisterType<ITNTAddressBookLookup, SearchAddressServices>();
            // Names are qualified because BusinessObjects.Services and this module's Services
            // namespace are both imported. The interface comes from the first namespace and the
            // class from the second.
            _container.RegisterType<PELVAVIO.Shipping.BusinessObjects.Services.ITNTAddAccountUI, Services.PELVAVIOAddAccountUI>();
            _container.RegisterType<PELVAVIO.Shipping.BusinessObjects.Services.IShowConsignmentView, Services.ShowConsignment>();
            // A named registration lets help files from several modules sit side by side in the
            // container. The name must match PELVAVIOHelp.HelpFileID.
            _container.RegisterType<IHelpFile, PELVAVIOHelp>("PELVAVIOShip_20210208_FE7DPTRD9FA4388");

        }

        /// <summary>
        /// Module import icon
        /// </summary>
        public BitmapFrame AccountImage
        {
            get
            {
                string assemName = Assembly.GetExecutingAssembly().FullName;
                string path = "/Views/Images/Account40Orange.png";
                // Pack URI that loads the image from this assembly's resources, using the
                // assembly's full name.
                Uri uri = new Uri("pack://application:,,,/" + assemName + ";component/" + path, System.UriKind.RelativeOrAbsolute);
                return BitmapFrame.Create(uri);
            }
        }

        /// <summary>
        /// Register the setup screens
        /// </summary>
        private void RegisterSetupScreens()
        {
            // Resolved when called, so IConfigurationScreenService must already be registered in
            // the container. Otherwise Unity throws here.
            IConfigurationScreenService configScreenService = _container.Resolve<IConfigurationScreenService>();

            // The pack path names the PriraVik.Desktop.DatabasesGUI assembly, not this one, so that
            // assembly must be loaded for the image to appear.
            string path = "/PriraVik.Desktop.DatabasesGUI;component/Views/Images/PELVAVIO_Logo_small2.png";

            // Adds the consignment numbers view model as an enabled database setup screen for PELVAVIO.
            configScreenService.Add(new ConfigurationScreenItem { Database = true, Name = "Consignment Numbers", ImagePackPath = path, ViewModelType = typeof(PELVAVIOConsignmentNumbersPopupViewModel),
                                                                          EventGUID = "", Enabled = true, PriraVikRestricted = false, SecurityKey = "", PELVAVIO = true, Advanced = false
            });
        }

        /// <summary>
        /// Initialize the module
        /// </summary>
        public void Initialize()
        {
            // Order matters: types are registered before security items and setup screens. An
            // exception in one step skips every step after it.
            try
            {
                RegisterViewsAndServices();
                RegisterModuleSecurity();
                RegisterSetupScreens();
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                // Don't crash app.
            }
        }

        /// <summary>
        /// Returns the module unique identifier
        /// </summary>
        public string ModuleUniqueGUID
        {
            // Fixed identifier the host uses for this module, so it must not change between
            // builds.
            get { return "2c1bfcee-0f0e-4ab3-a6ae-46a5b4cf90c4"; }
        }

        /// <summary>
        /// Return the setting save path
        /// </summary>
        public string SettingPath
        {
            get { return PriraVik.Client.Infrastructure.Paths.SettingsPath; }
        }

        /// <summary>
        /// Return the display name of the module
        /// </summary>
        public string ModuleDisplayName
        {
            get { return "PELVAVIO Database GUI"; }
        }
    }


}

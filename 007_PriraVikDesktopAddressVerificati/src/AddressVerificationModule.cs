namespace PriraVik.Desktop.AddressVerification
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Media.Imaging;
    using PriraVik.BusinessObjects;
    using PriraVik.Client.Infrastructure;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.Security;
    using PriraVik.Client.Infrastructure.Services;
    using PriraVik.Desktop.AddressVerification.Models;
    using PriraVik.Desktop.AddressVerification.Services;
    using PriraVik.Desktop.AddressVerification.ViewModels;
    using PriraVik.Desktop.AddressVerification.Views;
    using Microsoft.Practices.Prism.Modularity;
    using Microsoft.Practices.Prism.Regions;
    using Unity;

    /// <summary>
    /// The PriraVik Client module to implement the address checking function.
    /// This class implemented the IBaseModule interface to allow
    /// the PriraVik client to dynamically discover and load this module.
    /// 
    /// </summary>
    [Module(ModuleName = "Address Checker")]
    public class AddressVerificationModule : IBaseModule, IModule
    {
        /// <summary>
        /// The container
        /// </summary>
        private IUnityContainer _container;

        /// <summary>
        /// The region manager
        /// </summary>
        private readonly IRegionManager _regionManager;

        /// <summary>
        /// The menus
        /// </summary>
        private IApplicationMenuRegistry _menus;

        /// <summary>
        /// The logger
        /// </summary>
        private ILogger _logger;

        /// <summary>
        /// The security registry, used to register the module and its 
        /// approoplate security sections.
        /// </summary>
        private ISecuritySecuredItemRegistry _securityRegistry;

        /// <summary>
        /// List of country;
        /// </summary>
        private List<Country> CountryList;

        /// <summary>
        /// Initializes a new instance of the AddressVerificationModule class.
        /// </summary>
        /// <param name="container">The container containing the module.</param>
        /// <param name="regionManager">The regionManager managing the regions.</param>
        /// <param name="menuRegistry">The menu registry for registration of menu items.</param>
		/// <param name="logger">The logger instance for logging.</param>
        /// <param name="securityRegistry">The security registry</param>
        public AddressVerificationModule(IUnityContainer container, IRegionManager regionManager, IApplicationMenuRegistry menuRegistry, ILogger logger, ISecuritySecuredItemRegistry securityRegistry)
        {
            this._container = container;
            this._regionManager = regionManager;
            this._menus = menuRegistry;
            this._logger = logger;
            this._securityRegistry = securityRegistry;
        }

        #region IModule Members

        /// <summary>
        /// The module unique GUID. This value is used to uniquely
        /// identify the module within the system. Do not change
        /// this value after the module has been publi
        /// </summary>
        public string ModuleUniqueGUID
        {
            get { return "909C8E9B-9E2F-4FD4-88E1-87E861725208"; }
        }

        /// <summary>
        /// Registers the module security.
        /// </summary>
        public void RegisterModuleSecurity()
        {
            List<SecuredItem> securedItems = new List<SecuredItem>();
            // One secured item is registered for the module. Both menu registrations pass the same
            // Models.Security.Menu.Key, which ties them to this item.
            securedItems.Add(BaseSecurityItem.CreateModule(Models.Security.Menu.Name, Models.Security.Menu.Key));
            _securityRegistry.RegisterSecureItem(securedItems);
        }

        /// <summary>
        /// The Menu display image, used in the main menu for
        /// your module.
        /// </summary>
        public BitmapFrame MenuDisplayImage
        {
            get
            {
                // The pack URI is built from the executing assembly's name, so the image comes
                // from this assembly's resources and not from the host application. A new
                // BitmapFrame is created on every get, and the getter is read twice during
                // registration.
                string d = Assembly.GetExecutingAssembly().FullName;
                string r = "Views/Images/Verify.png";
                Uri RegisteredImageUri = new Uri(@"pack://application:,,,/" + d + ";component/" + r, UriKind.RelativeOrAbsolute);
                return BitmapFrame.Create(RegisteredImageUri);
            }
        }

        /// <summary>
        /// The Display Name of your module.
        /// </summary>
        /// <value>Your module display name.</value>
        public string ModuleDisplayName
        {
            get { return "Address Checker"; }
        }

        /// <summary>
        /// The directory to store your setting file in.
        /// This is used to expose settting that a user
        /// could set
        /// </summary>
        /// <value>The path to the settings for your module.</value>
        public string SettingPath
        {
            // The module does not keep its own setting directory; it reuses the shared
            // Paths.SettingsPath.
            get { return Paths.SettingsPath; }
        }

        /// <summary>
        /// An array of Log Names in your module. Leave empty
        /// if you don't want to see extra logs in the Log viewer.
        /// </summary>
        /// <value>The log names.</value>
        public string[] LogNames
        {
            // Returns a new array on each read, so callers cannot change the list seen by later
            // reads.
            get { return new string[] { "Address Checker" }; }
        }

        /// <summary>
        /// Registers the views and services.
        /// </summary>
        protected void RegisterViewsAndServices()
        {
            // create service type that implements the Interface
           
            _container.RegisterType<IAddressCheckerViewModel, AddressCheckerViewModel>();
            // All these mappings are registered without a lifetime manager, so every Resolve of
            // one of these interfaces yields a new instance.
            _container.RegisterType<IAddressCheckerView, AddressCheckerView>();
            _container.RegisterType<ICheckAddressPopupViewModel, CheckAddressPopupViewModel>();
            _container.RegisterType<ICheckAddressPopupView, CheckAddressPopupView>();
            _container.RegisterType<IAddressDisplayService, AddressDisplayService>();
            // Other modules that resolve the shared IAddressVerificationService get
            // CheckAddressService from this mapping.
            _container.RegisterType<Client.Infrastructure.Services.IAddressVerificationService, CheckAddressService>();


            
            //Register the menu items to the main menu. This is self contained and is independent
            //of the modules security implementation.
            _menus.RegisterMenuItem("Address\nChecker", "Address Checker", typeof(AddressCheckerViewModel), Models.Security.Menu.Key, MenuType.Primary, MenuDisplayImage);
            // The same view model and security key are registered twice, once as a primary entry
            // and once as a submenu entry. The primary caption carries a line break that the
            // submenu caption lacks.
            _menus.RegisterMenuItem("Address Checker", "Address Checker", typeof(AddressCheckerViewModel), Models.Security.Menu.Key, MenuType.SubMenu, MenuDisplayImage);



            //Order is important!
            RegisterBackup();
            RegisterModuleSecurity();
            RegisterProductCode();
        }

        private void RegisterProductCode()
        {
        }

        /// <summary>
        /// Registers the backup.
        /// </summary>
        private void RegisterBackup()
        {
        }

        /// <summary>
        /// Initializes the module.
        /// </summary>
        public void Initialize()
        {
            // Prism calls Initialize when it loads the module, and all container, menu and
            // security registration happens from here.
            RegisterViewsAndServices();
        }

        #endregion

    }
}

namespace PriraVik.Desktop.RepositoryBuilder
{
    using PriraVik.BusinessObjects;
    using PriraVik.Client.Infrastructure;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.Security;
    using PriraVik.Client.Infrastructure.Services;
    using PriraVik.Client.Infrastructure.Settings;
    using PriraVik.Desktop.RepositoryBuilder.Models;
    using static PriraVik.Desktop.RepositoryBuilder.Models.Security;
    using PriraVik.Desktop.RepositoryBuilder.Services;
    using PriraVik.Desktop.RepositoryBuilder.ViewModels;
    using PriraVik.Desktop.RepositoryBuilder.Views;
    using Microsoft.Practices.Prism.Modularity;
    using Microsoft.Practices.Prism.Regions;
    using Unity;
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Windows.Media.Imaging;
    using Unity.Lifetime;

    /// <summary>
    /// Class for Events Example module.
    /// </summary>
    [Module(ModuleName = "Repository Builder")]
    public class EventsExampleModule : IBaseModule
    {
        private IUnityContainer _container;
        private IRegionManager _regionManager;
        private IApplicationMenuRegistry _menus;
        private ILogger _logger;
        private ISecuritySecuredItemRegistry _securityRegistry;

        /// <summary>
        /// Initializes a new instance of the EventsExampleModule class.
        /// </summary>
        /// <param name="container">Container for injection</param>
        /// <param name="regionManager">Region manager</param>
        /// <param name="menuRegistry">Menu Registry</param>
        /// <param name="logger">Logger singleton</param>
        /// <param name="securityRegistry">Security registry</param>
        public EventsExampleModule(
            IUnityContainer container,
            IRegionManager regionManager,
            IApplicationMenuRegistry menuRegistry,
            ILogger logger,
            ISecuritySecuredItemRegistry securityRegistry)
        {
            this._container = container;
            this._regionManager = regionManager;
            _menus = menuRegistry;
            this._logger = logger;
            _securityRegistry = securityRegistry;
        }

       

        /// <summary>
        /// Gets the module unique GUID string.
        /// </summary>
        /// <value>The module unique GUID.</value>
        public string ModuleUniqueGUID
        {
            get
            {
                // This string is also the product code's ModuleUniqueID and the name of its
                // container registration in RegisterProductCode. All three copies must match.
                return "Repository Builder__61353F490E86__CHANGE_THIS";
            }
        }
  
        /// <summary>
        /// Registers the module security.
        /// </summary>
        public void RegisterModuleSecurity()
        {
            // Only the module-level secured item is registered, built from the Menu name and key.
            // The menu entry below uses the same Menu.Key, so the entry and its security item line
            // up.
            List<SecuredItem> module = new List<SecuredItem>();
            module.Add(BaseSecurityItem.CreateModule(Menu.Name, Menu.Key));

            _securityRegistry.RegisterSecureItem(module);
        }



        /// <summary>
        /// Gets the menu display iamge.
        /// </summary>
        /// <value>The menu display image.</value>
        public BitmapFrame MenuDisplayImage 
        { 
            get
            {
                // The pack URI names this assembly by its full name, so Views/Images/Icon.png must
                // be compiled into this assembly as a resource. Each read of this property creates
                // a new BitmapFrame.
                string currentAssemblyName = Assembly.GetExecutingAssembly().FullName;
                string imagePath = "Views/Images/Icon.png";
                return BitmapFrame.Create(new Uri("pack://application:,,,/" + currentAssemblyName + ";component/" + imagePath, UriKind.RelativeOrAbsolute));
            }
        }
   
        /// <summary>
        /// Gets the name of the module to be displayed in the module load alert
        /// and in the "About Module" window.
        /// </summary>
        /// <value>The name of the module display.</value>
        public string ModuleDisplayName
        {
            // This is the same text as the Module attribute, the log name and the product code's
            // ModuleName.
            get { return "Repository Builder"; }
        }

        public string SettingPath
        {
            get { return Paths.SettingsPath; }
        }


        /// <summary>
        /// Gets List of the log names this module uses.
        /// This is used for adding a binding for the Log Viewer Module Log Name.
        /// </summary>
        /// <value>List of log names this module uses.</value>
        public string[] LogNames
        {
            get
            {
                return new string[] { "Repository Builder" };
            }
        }

        /// <summary>
        /// Registers this module's views and services with the necessary containers and registries.
        /// </summary>
        protected void RegisterViewsAndServices()
        {
            // These are registered without a lifetime manager, so Unity builds a new view or view
            // model on every resolve.
            this._container.RegisterType<ISelectRepositoryPopupViewModel, SelectRepositoryPopupViewModel>();
            this._container.RegisterType<ISelectRepositoryPopupView, SelectRepositoryPopupView>();

            this._container.RegisterType<IRepositoryBuilderViewModel, RepositoryBuilderViewModel>();
            this._container.RegisterType<IRepositoryBuilderView, RepositoryBuilderView>();

            this._container.RegisterType<IPackageGroupPopupViewModel, PackageGroupPopupViewModel>();
            this._container.RegisterType<IPackageGroupPopupView, PackageGroupPopupView>();
            this._container.RegisterType<ISelectOfflinePackagesPopupViewModel, SelectOfflinePackagesPopupViewModel>();
            this._container.RegisterType<ISelectOfflinePackagesPopupView, SelectOfflinePackagesPopupView>();


            // This is a named registration. Only resolving ISettingsCollection with "Repository
            // Settings" yields YourSettings.
            _container.RegisterType<ISettingsCollection, YourSettings>("Repository Settings");
           
            // Each upload service interface is bound to its own implementation type.
            _container.RegisterType<IFTPUpload, UploadCatalog>();
            _container.RegisterType<IsFTPUpload, UploadCatalog1>();
            // The entry opens RepositoryBuilderViewModel. Passing MenuDisplayImage loads the icon
            // here, during initialization.
            _menus.RegisterMenuItem("Repository Builder", "Repository Builder", typeof(RepositoryBuilderViewModel),
                PriraVik.Desktop.RepositoryBuilder.Models.Security.Menu.Key, 
                PriraVik.Client.Infrastructure.MenuType.About, MenuDisplayImage);

            RegisterBackup();

            RegisterModuleSecurity();


           
            RegisterProductCode();


        }

        private void RegisterBackup()
        {
        }


        /// <summary>
        /// Module Initialize, this method should be called right after the OnInitialized method.
        /// </summary>
        public void Initialize()
        {
            // All container and registry work happens here, not in the constructor.
            RegisterViewsAndServices();
        }

        private void RegisterProductCode()
        {
            // ThreeDigitSolutionIdentifierUsed is set together with a three-character
            // SolutionIdentifier.
            ProductCodeSolutionType productCode = new ProductCodeSolutionType();
            productCode.ModuleName = "Repository Builder";
               productCode.ModuleUniqueID = "Repository Builder__61353F490E86__CHANGE_THIS";
            productCode.SolutionIdentifier = "AAZ";
            productCode.ThreeDigitSolutionIdentifierUsed = true;

            // This registers a single shared instance named by the module unique id. A later
            // registration under the same name replaces it in Unity.
            _container.RegisterInstance<IProductCodeSolutionType>("Repository Builder__61353F490E86__CHANGE_THIS", productCode, new ContainerControlledLifetimeManager());
        }
    }


}

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.SQLControlPanel.Models;
using PriraVik.Desktop.SQLControlPanel.ViewModels;
using PriraVik.Desktop.SQLControlPanel.Views;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;

namespace PriraVik.Desktop.SQLControlPanel
{
    /// <summary>
    /// This is the bootstrapper for all modules, typicalled called: ModuleBootstrapper. Each module, when 
    /// Initialized supplies this pacakge module system with several properties that provide the haeder and will be
    /// added to the main menu. IBaseModule has properties that define some core properties for the module,
    /// and IModule requries the Initialize method to be filled in.
    /// Initialize does the main function of this class. Other properties, help display the screen
    /// and configure for the system.
    /// </summary>     
    [Module(ModuleName = ModuleName.Name)]
    public class ModuleBootstrapper : IBaseModule
    {
        private IApplicationMenuRegistry _menus;
        
        //Stored for possible later use
        private IRegionManager _regionManager;
        private IUnityContainer _container;
        private ILogger _logger;
        private ISecuritySecuredItemRegistry _securityRegistry;

        /// <summary>
        /// Constructor registers the module with the module and region manager, the container is for registration of views and services.
        /// </summary> 
        public ModuleBootstrapper(IUnityContainer container, IRegionManager regionManager, IApplicationMenuRegistry menuRegistry,
                                  ILogger logger, ISecuritySecuredItemRegistry securityRegistry)
        {
            _container = container;
            _regionManager = regionManager;
            _menus = menuRegistry;  
            _logger = logger;
            _securityRegistry = securityRegistry;
        }


        #region IBaseModule Members

        /// <summary>
        /// One of the assemblies must be the 'owner' of the module family, every other module must refer back to this unique assembly
        /// to register its secured keys. This way all of the children menus assigned to this module are properly associated with this module
        /// and set properly on the menu (so the submenus are displayed or not based upon the user's security). This simply needs to be a 
        /// very big unique number, assume it is a UUID/GUID/COM guid.
        /// </summary>
        public string ModuleUniqueGUID
        {
            // Other modules in this family register their secured keys against this value, so
            // changing it detaches them.
            get { return Security.GUID; }
        }


        /// <summary>
        /// Registers the secured keys into the security registry
        /// </summary>
        public void RegisterModuleSecurity()
        {
            // Only the module-level key is registered; the Database Console screen checks the same
            // Menu Key.
            var items = new List<SecuredItem>();
            items.Add(BaseSecurityItem.CreateModule(Security.Menu.Name, Security.Menu.Key));
            _securityRegistry.RegisterSecureItem(items);
        }

 
        /// <summary>
        /// This is the menu image, this is filled in to specify the menu image for the header of this module's menu item. 
        /// </summary>
        public BitmapFrame MenuDisplayImage
        {
            get
            {
                //Must have BUILD ACTION: Resource
                string assemblyName = System.Reflection.Assembly.GetExecutingAssembly().FullName;
                // ImagePackPath in RegisterViewsAndServices points at the same file, so moving the
                // image needs both changed.
                string relativePath = ("Views/Images/SQL.png");
                Uri myUri = new Uri("pack://application:,,,/" + assemblyName + ";component/" + relativePath, UriKind.RelativeOrAbsolute);
                return BitmapFrame.Create(myUri);
            }

        }

        /// <summary>
        /// This must match the module name exactly
        /// </summary>
        public string ModuleDisplayName {
            // The same constant names the Module attribute, so the two always agree.
            get { return ModuleName.Name; }
        }


        /// <summary>
        /// Configuration screens typically go to their own settings folder, but can be configured to any path the user has readwrite permissions
        /// </summary>
        public string SettingPath
        {
            get { return Paths.SettingsPath; }
        }  
        
        /// <summary>
        /// Define the log names used by this module, normally 1, but can be 0 to many
        /// </summary>
        public string[] LogNames
        {
            // This is the same text as ModuleName.Name but typed separately, so changing one does
            // not change the other.
            get { return new[] { "SQL Control Panel" }; }
        }
        
        #endregion


        protected void RegisterViewsAndServices()
        {     
            // No lifetime manager is given, so Unity builds a new provider for every Resolve and
            // each command reads the current connection settings.
            _container.RegisterType<ISQLConnection, SQLProvider>();            
 
            // The popup types are registered before the screen item below names SQLPopupViewModel,
            // so resolving it later can inject ISQLPopupView.
            _container.RegisterType<ISQLPopupViewModel, SQLPopupViewModel>();
            _container.RegisterType<ISQLPopupView, SQLPopupView>();

            //Register the configuration screens
            var configScreenService = _container.Resolve<IConfigurationScreenService>();
            // The screen uses the same Menu Key that RegisterModuleSecurity registers below.
            var item = new ConfigurationScreenItem
            {
                Database = true,
                Name = "Database Console",
                ImagePackPath = "/PriraVik.Desktop.SQLControlPanel;component/Views/Images/SQL.png",
                ViewModelType = typeof(SQLPopupViewModel),
                EventGUID = "",
                Enabled = true, //always show
                PriraVikRestricted = true,
                SecurityKey = Security.Menu.Key
            };
            configScreenService.Add(item);

            
            RegisterBackup();
            // Security is registered last, after the screen item that refers to its Key has been
            // added.
            RegisterModuleSecurity();  
           

        }

        #region Backup Helper

        void RegisterBackup()
        {

        }

        #endregion

        #region IModule Members
       
        /// <summary>
        /// This method registers the views and the services that are needed for this module (these are typically set
        /// by the MVVM pattern). These need to be done so objects can be injected.
        /// </summary>
        public void Initialize()
        {
            // Prism calls this when loading the module; everything the module offers is registered
            // from here.
            RegisterViewsAndServices();            
        }

        #endregion


    }
}

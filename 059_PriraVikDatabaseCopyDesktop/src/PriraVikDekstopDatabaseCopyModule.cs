/*
 * Prism module for database copy. Its constructor only stores injected services, and the real work
 * happens when Initialize runs RegisterViewsAndServices. That method registers the view and view
 * model types with Unity and adds one shared database copy model. It then adds a menu item, only
 * in the development toolbox mode, adds a configuration screen entry that opens MainViewModel, and
 * registers the module as a secured item. The module name constant is reused as the display name,
 * log name, menu title and configuration screen name.
 */
namespace PriraVik.DatabaseCopy.Desktop
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Reflection;
    using System.Windows.Media.Imaging;
    using PriraVik.BusinessObjects.UserProfile;
    using PriraVik.Client.Infrastructure;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.Security;
    using PriraVik.Client.Infrastructure.Services;
    using PriraVik.DatabaseCopy.Business;
    using PriraVik.DatabaseCopy.Business.Models;
    using PriraVik.DatabaseCopy.Business.Profiles;
    using PriraVik.DatabaseCopy.Desktop.Models.Security;
    using PriraVik.DatabaseCopy.Desktop.ViewModels;
    using PriraVik.DatabaseCopy.Desktop.Views;
    using Microsoft.Practices.Prism.Modularity;
    using Microsoft.Practices.Prism.Regions;
    using Unity;
    using Unity.Lifetime;

    /// <summary>
    /// The attribute name repeats the ModuleName constant, so renaming the module means changing
    /// both.
    /// </summary>
    [Module(ModuleName = "Database Copy")]
    public class PriraVikDekstopDatabaseCopyModule : IBaseModule
    {
        private const string ModuleName = "Database Copy";

        private IUnityContainer _container;
        private IRegionManager _regionManager;
        private IApplicationMenuRegistry _menus;
        private ILogger _logger;
        private ISecuritySecuredItemRegistry _securityRegistry;

        public PriraVikDekstopDatabaseCopyModule(IUnityContainer container, IRegionManager regionManager, IApplicationMenuRegistry menuRegistry,
            ILogger logger, ISecuritySecuredItemRegistry securityRegistry)
        {
            this._container = container;
            this._regionManager = regionManager;
            this._menus = menuRegistry;
            this._logger = logger;
            this._securityRegistry = securityRegistry;
        }

        public string ModuleUniqueGUID
        {
            get
            {
                // A fixed literal handed to the configuration screen service with the module name,
                // so each instance reports the same identifier.
                return "f7411340-56f2-4bc4-8a25-d48a8c279903";
            }
        }

        public void RegisterModuleSecurity()
        {
            // Register the securityObjects
            var securedItems = new List<SecuredItem>();
            // One secured item for the whole module, keyed by the same Menu.Key that the menu
            // registration uses.
            securedItems.Add(BaseSecurityItem.CreateModule(Menu.Name, Menu.Key));
            this._securityRegistry.RegisterSecureItem(securedItems);
        }

        public BitmapFrame MenuDisplayImage
        {
            get
            {
                // Points a pack URI at Views/Images/Icon.png compiled into this assembly; each
                // read decodes a new BitmapFrame.
                string assemblyName = Assembly.GetExecutingAssembly().FullName;
                string imageRelativePath = "Views/Images/Icon.png";
                Uri imageIcon = new Uri("pack://application:,,,/" + assemblyName + ";component/" + imageRelativePath, UriKind.RelativeOrAbsolute);
                return BitmapFrame.Create(imageIcon);
            }
        }

        #region IModuleProperties Implementation

        // Friendly name to be displayed in the module tree
        public string ModuleDisplayName
        {
            get
            {
                return ModuleName;
            }
        }

        // Effectively a conatant
        public string SettingPath
        {
            get
            {
                // The same folder HistoryItem combines file names with.
                return Paths.SettingsPath;
            }
        }

        public string[] LogNames
        {
            get
            {
                // A single log named after the module.
                return new string[] { ModuleName };
            }
        }

        #endregion IModuleProperties Implementation

        protected void RegisterViewsAndServices()
        {
            // A named registration, so it can sit beside other IModuleProfileItems registrations
            // and is resolved by this exact name.
            this._container.RegisterType<IModuleProfileItems, DatabaseCopyProfileItems>("DatabaseCopyProfile_20200407");
            this._container.RegisterType<IMainViewModel, MainViewModel>();
            this._container.RegisterType<IMainView, MainView>();

            this._container.RegisterType<IWizardPopupViewModel, WizardPopupViewModel>();
            this._container.RegisterType<IWizardPopupView, WizardPopupView>();

            // The container-controlled lifetime makes every later Resolve of IDatabaseCopy in this
            // container return the same instance, so the views share one copy state.
            this._container.RegisterType<IDatabaseCopy, Business.Models.DatabaseCopyModel>(new ContainerControlledLifetimeManager());

            // Resolving here creates the shared instance during module start-up, so its
            // constructor runs before any view asks for it.
            var dbModel = this._container.Resolve<IDatabaseCopy>();

            this._container.RegisterType<IEditMappingsPopupViewModel, EditMappingsPopupViewModel>();
            this._container.RegisterType<IEditMappingsPopupView, EditMappingsPopupView>();

            // Outside this mode no menu item is added, and the module is reached through the
            // configuration screen entry below.
            if (PriraVik.Client.Infrastructure.Services.InDebug.ToolboxInDevelopment)
            {
                this._menus.RegisterMenuItem("Database Copy", ModuleName, typeof(MainViewModel), Menu.Key, MenuType.Modal, this.MenuDisplayImage);
            }

            IConfigurationScreenService configScreenService = this._container.Resolve<IConfigurationScreenService>();
            // Needs IConfigurationScreenService to be registered in the container already, or
            // Resolve fails during Initialize.
            configScreenService.Add(ModuleName, this.MenuDisplayImage.ToString(), typeof(MainViewModel), this.ModuleUniqueGUID, false);

            // Runs after the types are registered; security registration adds the module item to
            // the shared registry.
            this.RegisterBackup();
            this.RegisterModuleSecurity();
        }

        private void RegisterBackup()
        {
        }

        /// <summary>
        /// Prism calls this when it loads the module; nothing is registered before then.
        /// </summary>
        public void Initialize()
        {
            RegisterViewsAndServices();
        }

        private void selectedTables_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string s = e.PropertyName;
        }
    }
}

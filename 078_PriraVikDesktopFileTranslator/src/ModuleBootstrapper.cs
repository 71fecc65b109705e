/*
 * Prism module entry point for the file translator. The container injects shared services, and
 * Initialize then runs RegisterViewsAndServices. That method registers views, view models, the
 * translation provider and service, and the translate action with its success and failure events.
 * It then resolves the configuration screen service and adds an entry to it. Menu items are added
 * only when ShowFlag finds its ini file, and module security is registered last.
 */
using System;
using System.Collections.Generic;
using System.Security;

using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Desktop.File.Translator.Services;
using PriraVik.Desktop.File.Translator.Models;
using PriraVik.Desktop.File.Translator.Entities;
using PriraVik.Desktop.File.Translator.Events;

using PriraVik.Desktop.File.Translator.Views;
using PriraVik.Desktop.File.Translator.ViewModels;
using PriraVik.Desktop.File.Translator.Link.TranslateFile;

using PriraVik.DataSourceTranslation.BusinessObjects.Services;
using PriraVik.DataSourceTranslation.BusinessObjects.DataProviders;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.DataProviders;
using EntityFrameworkDesktopExtensions;
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.File.Translator
{
    [Module(ModuleName=ModuleName.Name)]
    public class ModuleBootstrapper : PriraVik.Client.Infrastructure.IBaseModule
    {
        private IUnityContainer _container;
        private IRegionManager _regionManager;
        private IApplicationMenuRegistry _menus;
        private ILogger _logger;
        private ISecuritySecuredItemRegistry _securityRegistry;

        /// <summary>
        /// Dependencies arrive by constructor injection and are stored for use by Initialize; none
        /// of them is checked for null.
        /// </summary>
        public ModuleBootstrapper(IUnityContainer container, IRegionManager regionManager, IApplicationMenuRegistry menuRegistry, ILogger logger, ISecuritySecuredItemRegistry securityRegistry)
        {
            _container = container;
            _regionManager = regionManager;
            _menus = menuRegistry;
            _logger = logger;
            _securityRegistry = securityRegistry;
        }

        /// <summary>
        /// Returns the constant Security.GUID, so the module identity is the same on every run.
        /// </summary>
        public string ModuleUniqueGUID
        {
            get
            {
                return Security.GUID;
            }
        }

        /// <summary>
        /// Registers one secured module item. Menu builds a new description on each read, so Name
        /// and Key come from two separate instances that hold the same values.
        /// </summary>
        public void RegisterModuleSecurity()
        {
            List<SecuredItem> items = new List<SecuredItem>();
            items.Add(BaseSecurityItem.CreateModule(Security.Menu.Name, Security.Menu.Key));
            _securityRegistry.RegisterSecureItem(items);
        }

        #region IModule Members
        public System.Windows.Media.Imaging.BitmapFrame MenuDisplayImage
        {
            get
            {
                var assemblyName = System.Reflection.Assembly.GetExecutingAssembly().FullName;
                var uriString = "Views/Images/Translation.png";

                var uri = new Uri("pack://application:,,," + "/" + assemblyName + ";component/" + uriString, UriKind.RelativeOrAbsolute);
                // A new BitmapFrame is created on every read, including the two reads made during
                // menu registration.
                return System.Windows.Media.Imaging.BitmapFrame.Create(uri);
            }
        }

        public String ModuleDisplayName
        {
            get
            {
                return ModuleName.Name;
            }
        }

        /// <summary>
        /// Returns the application-wide settings folder, which is also the folder where ShowFlag
        /// keeps its ini file.
        /// </summary>
        public String SettingPath
        {
            get
            {
                return PriraVik.Client.Infrastructure.Paths.SettingsPath;
            }
        }

        public string[] LogNames
        {
            get
            {
                return new string[] { "File Translator" };
            }
        }

        public void Initialize()
        {
            RegisterViewsAndServices();
        }

        protected void RegisterViewsAndServices()
        {
            // Named registration, so this migrateable can coexist with others registered for
            // ICodeFirstMigrateable under different names.
            _container.RegisterType<ICodeFirstMigrateable, UpdateEntity>("File Translator DB");
            _container.RegisterType<ITranslateFileActionPopupViewModel, TranslateFileActionPopupViewModel>();
            _container.RegisterType<ITranslateFileActionPopupView, TranslateFileActionPopupView>();
            _container.RegisterType<ITranslatFile, TranslatFile>();
            _container.RegisterType<IDataSourceTranslationProvider, FileTranslationProvider>();

            _container.RegisterType<IMainFileParserViewModel, MainFileParserViewModel>();
            _container.RegisterType<IMainFileParserView, MainFileParserView>();
            _container.RegisterType<IDataSourceTranslationService, DataSourceTranslationService>();


            //register the translate link
            _container.RegisterType<IAction, TranslateFileAction>("TranslateFileAction_20150310");
            // Each name separates its registration from others registered under the same IAction
            // or IEvent interface.
            _container.RegisterType<IEvent, FileTranslated>("TranslateFileEvent_20150310");
            _container.RegisterType<IEvent, FileTranslatedFailure>("TranslateFileEventFailure_20150310");

            // Register modal popups
            _container.RegisterType<IEditMappingPopupViewModel, EditMappingPopupViewModel>();
            _container.RegisterType<IEditMappingPopupView, EditMappingPopupView>();

            //Add to configuration
            IConfigurationScreenService configServices = _container.Resolve<IConfigurationScreenService>();

            //register Configuration
            string configurationImageFile = "/ PriraVik.Desktop.File.Translator" + @";component/" + "Views/Images/Translation.png";
            // The entry opens MainFileParserViewModel and uses the same security key as the menu
            // items.
            ConfigurationScreenItem configScreen = new ConfigurationScreenItem()
            {
                Integration = true,
                Name = "Manage Data Source Translations",
                ImagePackPath = configurationImageFile,
                ViewModelType = typeof(PriraVik.Desktop.File.Translator.ViewModels.MainFileParserViewModel),
                EventGUID = @"",
                Enabled = true,
                PriraVikRestricted = false,
                SecurityKey = Security.Menu.Key
            };
            // The configuration entry is added on every Initialize whatever ShowFlag says, unlike
            // the menu items below.
            configServices.Add(configScreen);


            // Any exception thrown while reading the flag, building the image or registering menu
            // items is swallowed. Backup and security registration therefore still run.
            try
            {
                if (ShowFlag.ShowOnMenu)
                {

                    // Two entries are registered. The Translate menu gets the name with spaces
                    // replaced by line breaks, so "File Translator" shows on two lines. The Main
                    // menu gets the name unchanged.
                    _menus.RegisterMenuItem(ModuleName.Name.Replace(" ", Environment.NewLine), ModuleName.Name, typeof(MainFileParserViewModel), Security.Menu.Key, MenuType.Translate, MenuDisplayImage);
                    _menus.RegisterMenuItem(ModuleName.Name, ModuleName.Name, typeof(MainFileParserViewModel), Security.Menu.Key, MenuType.Main, MenuDisplayImage);
                }
            }
            catch (Exception) { }
            //register backups

            RegisterBackup();
            // Runs after the configuration entry and the menu items that carry Security.Menu.Key
            // have been registered.
            RegisterModuleSecurity();
           
        }

        private void RegisterBackup()
        {

        }
        #endregion
    }
}

/*
 * Registers the translation editor's popup views, view models and services with the Unity
 * container when the module is initialized, and hooks the module into the host's configuration
 * screen, backup registry and security registry. The constructor only stores the injected
 * services, and all the work happens in Initialize, which calls RegisterViewsAndServices. That
 * method first registers the popup types, then creates the edit listener so it subscribes to the
 * edit events, then adds a configuration screen item, two backup entries and an empty secured-item
 * list. The module GUID ties these together, because it is reused as the security key of the
 * configuration item.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Media.Imaging;
using Unity;
using Unity.Lifetime;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Events;

using PriraVik.Desktop.TranslationEditor.GUI.ViewModels;
using PriraVik.Desktop.TranslationEditor.GUI.Views;
using PriraVik.Desktop.TranslationEditor.GUI.Services;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Desktop.TranslationEditor.GUI.Models;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Adapters.Logging; 

namespace PriraVik.Desktop.TranslationEditor.GUI
{
    /// <summary>
    /// Defines a Module name [Module] for our Translation container
    /// This module contains the components and services used to "translate" data.
    /// </summary>
    [Module(ModuleName = "Translation Mapper GUI")]
    public class TranslationMapperModule : IBaseModule
    {
        #region Fields
        /// <summary>
        /// The container is used both to register types and to resolve the host services needed
        /// during registration.
        /// </summary>
        private IUnityContainer _container;
        private IRegionManager _regionManager;
        private IApplicationMenuRegistry _menus;
        private ILogger _logger;
        private ISecuritySecuredItemRegistry _securityRegistry;
        #endregion

      #region Constructor
      /// <summary>
        /// Initializes a new instance of the <see cref="TranslationMapperModule"/> class.
      /// </summary>
      /// <param name="container">The container.</param>
        /// <param name="regionManager">The regionManager to place things.</param>
        /// <param name="menuRegistry">The menuRegistry.</param>
      public TranslationMapperModule(IUnityContainer container, IRegionManager regionManager,
                                    IApplicationMenuRegistry menuRegistry, ILogger logger,
                                    ISecuritySecuredItemRegistry securityRegistry)
      {
         // Only stores its dependencies, so nothing is registered or subscribed until Initialize
         // runs.
         _container = container;
         _regionManager = regionManager;
			_menus = menuRegistry;
         _logger = logger;
            _securityRegistry = securityRegistry;
        }
        #endregion
        #region IBaseModule Members
        /// <summary>
        /// Gets the module unique GUID.
        /// </summary>
        /// <value>The module unique GUID.</value>
        public string ModuleUniqueGUID
        {
            // A fixed value that RegisterViewsAndServices also uses as the configuration item's
            // SecurityKey, so changing it changes that key too.
            get { return "9c04dcc8-5e1e-4fb2-9d7b-a561dceefb9a"; }
        }
            
        /// <summary>
        /// Registers the module security.
        /// </summary>
        public void RegisterModuleSecurity()
            {
                // No SecuredItem entries are added before the call, so the registry receives an
                // empty list from this module.
                List<SecuredItem> securedItems = new List<SecuredItem>();
                _securityRegistry.RegisterSecureItem(securedItems);
            }
            
          /// <summary>
        /// Gets the menu display image.
        /// </summary>
        /// <value>The menu display image.</value>
        public BitmapFrame MenuDisplayImage
        {
            get
            {
                // The pack URI is built from the executing assembly's full name, so the image must
                // be compiled as a resource of this assembly at the given relative path. Each get
                // builds a new URI and a new BitmapFrame.
                string AssemblyName = Assembly.GetExecutingAssembly().FullName;
                string uriString = @"Views/Images/Translation.png";
                Uri uri = new Uri("pack://application:,,,/" + AssemblyName +
                                  ";component/" + uriString, UriKind.RelativeOrAbsolute);
                return BitmapFrame.Create(uri);
            }
        }
        /// <summary>
        /// Gets the display name of the module
        /// </summary>
        public string ModuleDisplayName
        {
            // Same text as the Module attribute's name and the single log name.
            get { return "Translation Mapper GUI"; }
        }

        /// <summary>
        /// Gets the setting path.
        /// </summary>
        /// <value>The setting path.</value>
        public string SettingPath
        {
            get
            {
                // Delegates to the shared infrastructure path, so this module has no settings
                // location of its own.
                return Client.Infrastructure.Paths.SettingsPath;
            }
        }

        /// <summary>
        /// Gets the log names.
        /// </summary>
        /// <value>The log names.</value>
        public string[] LogNames
        {
            get
            {
                // A new one-element array is returned on every get.
                return new string[] { "Translation Mapper GUI" };
            }
        }
        #endregion IBaseModule Members
        /// <summary>
        /// Registers the services to be used and the Views that they inject into.
        /// </summary>
        protected void RegisterViewsAndServices()
        {
            // These registrations pass no lifetime manager, so Unity uses its default transient
            // lifetime and each Resolve builds a new instance. The listener resolves concrete view
            // model classes the same way, so each edit event gets a fresh popup view model.
            _container.RegisterType<ICleanTextPopupViewModel, CleanTextPopupViewModel>();
            _container.RegisterType<ICleanTextPopupView, CleanTextPopupView>();
            _container.RegisterType<ITrimPopupViewModel, TrimPopupViewModel>();
            _container.RegisterType<ITrimPopupView, TrimPopupView>();
            _container.RegisterType<IAdjustCasePopupViewModel, AdjustCasePopupViewModel>();
            _container.RegisterType<IAdjustCasePopupView, AdjustCasePopupView>();
            _container.RegisterType<ILogicStatementPopupViewModel, LogicStatementPopupViewModel>();
            _container.RegisterType<ILogicStatementPopupView, LogicStatementPopupView>();
            _container.RegisterType<ISaveFileNamePopupViewModel, SaveFileNamePopupViewModel>();
            _container.RegisterType<ISaveFileNamePopupView, SaveFileNamePopupView>();
            _container.RegisterType<IDefaultNullValuePopupViewModel, DefaultNullValuePopupViewModel>();
            _container.RegisterType<IDefaultNullValuePopupView, DefaultNullValuePopupView>();
            _container.RegisterType<IDateFormattingPopupViewModel, DateFormattingPopupViewModel>();
            _container.RegisterType<IDateFormattingPopupView, DateFormattingPopupView>();
            _container.RegisterType<IImpliedDecimalPopupViewModel, ImpliedDecimalPopupViewModel>();
            _container.RegisterType<IImpliedDecimalPopupView, ImpliedDecimalPopupView>();
            _container.RegisterType<IManipulationMappingPopupViewModel, ManipulationMappingPopupViewModel>();
            _container.RegisterType<IManipulationMappingPopupView, ManipulationMappingPopupView>();
            _container.RegisterType<ITextConversionPopupViewModel, TextConversionPopupViewModel>();
            _container.RegisterType<ITextConversionPopupView, TextConversionPopupView>();
            _container.RegisterType<ITextSplitPopupViewModel, TextSplitPopupViewModel>();
            _container.RegisterType<ITextSplitPopupView, TextSplitPopupView>();
            _container.RegisterType<IConcatenationPopupViewModel, ConcatenationPopupViewModel>();
            _container.RegisterType<IConcatenationPopupView, ConcatenationPopupView>();
            _container.RegisterType<ISavedTranslations, LoadTranslations>();
            _container.RegisterType<IDefaultValuePopupViewModel, DefaultValuePopupViewModel>();
            _container.RegisterType<IDefaultValuePopupView, DefaultValuePopupView>();

            // The container-controlled lifetime makes the listener a single instance held by the
            // container. Resolving it straight away runs its constructor, which subscribes its
            // handlers to the five edit events. Without this Resolve, nothing handles those events
            // until something else asks for the interface. Its constructor needs only the event
            // aggregator, the container and the logger, so it can run before the later popup
            // registrations.
            _container.RegisterType<IEditManipulationListener, EditManipulationListener>(new ContainerControlledLifetimeManager());
            _container.Resolve<IEditManipulationListener>();

            _container.RegisterType<IAutoIncrementFieldViewModel, AutoIncrementFieldViewModel>();
            _container.RegisterType<IAutoIncrementFieldView, AutoIncrementFieldView>();
            _container.RegisterType<IManageTranslationsPopupViewModel, ManageTranslationsPopupViewModel>();
            _container.RegisterType<IManageTranslationsPopupView, ManageTranslationsPopupView>();
            _container.RegisterType<ITextCompareViewModel, TextCompareViewModel>();
            _container.RegisterType<ITextCompareView, TextCompareView>();
            _container.RegisterType<IAppendTextPopupViewModel, AppendTextPopupViewModel>();
            _container.RegisterType<IAppendTextPopupView, AppendTextPopupView>();
            _container.RegisterType<IKeepTextPopupViewModel, KeepTextPopupViewModel>();

            _container.RegisterType<IKeepTextPopupView, KeepTextPopupView>();
            _container.RegisterType<ILogicStatementsPopupViewModel, LogicStatementsPopupViewModel>();
            _container.RegisterType<ILogicStatementsPopupView, LogicStatementsPopupView>();
            // A named registration: resolving IHelpFile with this exact name returns DATHelp,
            // while an unnamed resolve does not use this mapping.
            _container.RegisterType<IHelpFile, DATHelp>("DAT_20150128_1035");
            // The configuration screen service has to be registered by the host beforehand,
            // because Unity cannot build an unregistered interface and Resolve would fail.
            var cfs = _container.Resolve<IConfigurationScreenService>();
            // A relative pack path with the assembly's short name, unlike the full-name URI that
            // MenuDisplayImage builds.
            var btImagePath = "/PriraVik.Desktop.TranslationEditor.GUI;component/Views/Images/Translation.png";

            // Makes ManageTranslationsPopupViewModel reachable from the configuration screen.
            // SecurityKey links the item to this module's GUID, and the event GUID is left empty.
            var cfsItem = new ConfigurationScreenItem
            {
                Integration = true,
                Name = "Manage Text Translations",
                ImagePackPath = btImagePath,
                ViewModelType = typeof(ManageTranslationsPopupViewModel),
                EventGUID = "",
                Enabled = true,
                PriraVikRestricted = false,
                SecurityKey = ModuleUniqueGUID
                
            };
            cfs.Add(cfsItem);
            // Backup entries and security are registered after the configuration item has been
            // added.
            RegisterBackup();
            RegisterModuleSecurity();
        }

        /// <summary>
        /// Registers the backup and restore functionality.
        /// </summary>
        private void RegisterBackup()
        {
            // Both backup entries are added under the same setting type. Their path, file and
            // subtype fields are left null, so only the provider type and the display name
            // identify each one.
            var br = _container.Resolve<IBackupRestoreRegistry>();
            var SettingType = "Text Translations";
            var bf = new BackupFields()
            {
                BasePath = null,
                Extension = null,
                FileName = null,
                ItemBackupRestoreProvider = typeof(TranslationBackupRestoreProvider),
                Name = "Saved Translations",
                SettingSubType = null,
                SettingType = null
            };
            // Saved translations are backed up and restored through
            // TranslationBackupRestoreProvider.
            br.AddField(bf, SettingType);
            var bf2 = new BackupFields()
            {
                BasePath = null,
                Extension = null,
                FileName = null,
                ItemBackupRestoreProvider = typeof(TranslationScriptBackupRestoreProvider),
                Name = "C# Scripts",
                SettingSubType = null,
                SettingType = null
            };
            // Scripts get a separate entry with their own provider, so they are handled apart from
            // the saved translations.
            br.AddField(bf2, SettingType);
        }
        #region Mehtods

        /// <summary>
        /// Initializes the module instance.
        /// This method is called only once when all modules are loaded. This allows all modules to have been
        /// loaded before loading any specific module.
        /// </summary>
        /// <remarks>
        /// This method is called only once when all modules are downloaded and loaded. This allows all modules to have been
        /// downloaded, loaded before loading any specific module. In the initialize method, register views and services for injection.
        /// </remarks>
        public void Initialize()
        {
            // All registration runs from here, so each registration and each item added to the
            // host registries happens once per call.
            RegisterViewsAndServices();
        }
        #endregion
    }
}

/*
 * Registers this module's views, view models, actions, events and logic items in the Unity
 * container when Prism calls Initialize. It also exposes the identity, icon, display name,
 * settings path and log names that the host reads through IBaseModule. Initialize runs
 * RegisterViewsAndServices, which registers the popup interface pairs, then the named IAction,
 * IEvent and ILogicItem implementations, and then calls RegisterBackup and RegisterModuleSecurity.
 * The container, region manager, menu registry, logger and security registry all arrive through
 * the constructor.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Media.Imaging;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Security;

using PriraVik.Desktop.Link.ActionEvents.IO.Actions;
using PriraVik.Desktop.Link.ActionEvents.IO.Events;
using PriraVik.Desktop.Link.ActionEvents.IO.Logic;
using PriraVik.Desktop.Link.ActionEvents.IO.Properties;
using PriraVik.Desktop.Link.ActionEvents.IO.Services;
using PriraVik.Desktop.Link.ActionEvents.IO.ViewModels;
using PriraVik.Desktop.Link.ActionEvents.IO.Views;

using Microsoft.Win32;
using Unity;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Events;
using System.Collections.Generic;
using PriraVik.Desktop.Link.ActionEvents.IO.Models;

namespace PriraVik.Desktop.Link.ActionEvents.IO
{
    /// <summary>
    /// Prism gets the module name from ModuleName.Name, which is the same string used for the
    /// display name and the log name.
    /// </summary>
    [Module(ModuleName = ModuleName.Name)]
    public class ModuleBootstrapper : IBaseModule, IModule
    {
        private IUnityContainer _container;
        private IRegionManager _regionManager;
        private IApplicationMenuRegistry _menus;
        private ILogger _logger;
        private ISecuritySecuredItemRegistry _securityRegistry;

        public ModuleBootstrapper(IUnityContainer container, IRegionManager regionManager, IApplicationMenuRegistry menuRegistry, ILogger logger, ISecuritySecuredItemRegistry securityRegistry)
        {
            _container = container;
            _regionManager = regionManager;
            _menus = menuRegistry;
            _logger = logger;
            _securityRegistry = securityRegistry;
        }

        #region IBaseModule Members

        public string ModuleUniqueGUID
        {
            get { return Security.GUID; }
        }

        /// <summary>
        /// Passes an empty list, so the module declares no secured items. It runs as the last step
        /// of RegisterViewsAndServices.
        /// </summary>
        public void RegisterModuleSecurity()
        {
            List<SecuredItem> items = new List<SecuredItem>();

            _securityRegistry.RegisterSecureItem(items);
        }

        public BitmapFrame MenuDisplayImage
        {
            get
            {
                // The assembly name in the pack URI makes Views/Images/Icon.png resolve as a
                // resource inside this module's assembly rather than the host's. Each read builds
                // a new BitmapFrame.
                string assemblyName = Assembly.GetExecutingAssembly().FullName;
                string path = @"Views/Images/Icon.png";
                Uri imageUri =
                    new Uri("pack://application:,,,/" + assemblyName + ";component/" + path,
                    UriKind.RelativeOrAbsolute);

                return BitmapFrame.Create(imageUri);
            }
        }

        public string ModuleDisplayName
        {
            get { return ModuleName.Name; }
        }

        public string SettingPath
        {
            get
            {
                return PriraVik.Client.Infrastructure.Paths.SettingsPath;
            }
        }

        public string[] LogNames
        {
            // A new one-element array is returned on each read, so a caller that changes it does
            // not affect later reads.
            get { return new string[] { ModuleName.Name }; }
        }

        /// <summary>
        /// Each unnamed registration maps a popup interface to its single implementation, so
        /// resolving that interface yields this type.
        /// </summary>
        protected void RegisterViewsAndServices()
        {
            _container.RegisterType<IMoveFileActionPopupViewModel, MoveFileActionPopupViewModel>();
            _container.RegisterType<IMoveFileActionPopupView, MoveFileActionPopupView>();

            _container.RegisterType<IFileExistInFolderLogicItemPopupViewModel, FileExistInFolderLogicItemPopupViewModel>();
            _container.RegisterType<IFileExistInFolderLogicItemPopupView, FileExistInFolderLogicItemPopupView>();


            _container.RegisterType<ICheckFileSizePopupViewModel, CheckFileSizePopupViewModel>();
            _container.RegisterType<ICheckFileSizePopupView, CheckFileSizePopupView>();

            _container.RegisterType<ICheckLastUpdateLogicPopupViewModel, CheckLastUpdateLogicPopupViewModel>();
            _container.RegisterType<ICheckLastUpdateLogicPopupView, CheckLastUpdateLogicPopupView>();


            _container.RegisterType<IWatchFolderEventSettingsPopupViewModel, WatchFolderEventSettingsPopupViewModel>();
            _container.RegisterType<IWatchFolderEventSettingsPopupView, WatchFolderEventSettingsPopupView>();


            // Named registrations let several implementations share IAction, IEvent or ILogicItem.
            // The string is the key that resolves a particular one, so renaming it changes the key
            // callers must use.
            _container.RegisterType<IAction, FileMoveAction>("CopyFileLinkAction_05012016");
            _container.RegisterType<IAction, DeleteFileAction>("DeleteFileSendToHeck_05012016");
            _container.RegisterType<IAction, CheckWatchFolder>("FileFoundInWatchFolder_05012016");
            _container.RegisterType<IAction, BatchFileAction>("RunBat_05012016");

            _container.RegisterType<IEvent, FilesFoundEvent>("FileFound_20150501");

            _container.RegisterType<IEvent, FileDeletedEvent>("FileDeleted_20150501");
            _container.RegisterType<IEvent, FileDeleteFailureEvent>("FileDeletedFailure_20150501");

            _container.RegisterType<IEvent, FileMoveEvent>("FileMoved_20150501");
            _container.RegisterType<IEvent, FileMoveFailureEvent>("FileMovedFailure_20150501");


            // FileSizeLogicItem's constructor resolves ISavedScriptsAndTranslationService, so that
            // service must be in the container by the time this item is resolved.
            _container.RegisterType<ILogicItem, FileSizeLogicItem>("FileSizeLog_05012016");
            _container.RegisterType<ILogicItem, CheckLastUpdateLogic>("FileDateLog_05012016");
            _container.RegisterType<ILogicItem, FilesExistInFolder>("FileExists_05012016");

            _container.RegisterType<IExecuteBATActionPopupViewModel, ExecuteBATActionPopupViewModel>();
            _container.RegisterType<IExecuteBATActionPopupView, ExecuteBATActionPopupView>();

            RegisterBackup();
            RegisterModuleSecurity();
        }

        private void RegisterBackup()
        {
        }

        #endregion

        #region IModule Members

        /// <summary>
        /// Prism calls this after it loads the module, and all container registration happens from
        /// here rather than in the constructor.
        /// </summary>
        public void Initialize()
        {
            RegisterViewsAndServices();
        }

        #endregion
    }
}

/*
 * Registers the Link Tracking Actions module with the host. When the module loader calls
 * Initialize, it puts the tracking flag, the batch-action popup view and view model, and a named
 * shipping batch action into the Unity container, then records the module's menu as a secured
 * item. The other members give the host fixed metadata: a GUID, a display name, log names, the
 * settings path and a menu icon read from this assembly.
 */
using System.Collections.Generic;
using System.Reflection;

using PriraVik.Desktop.Link.ActionEvents.Tracking.Models;
using static PriraVik.Desktop.Link.ActionEvents.Tracking.Models.Security;
using PriraVik.Desktop.Link.ActionEvents.Tracking.ViewModels;
using PriraVik.Desktop.Link.ActionEvents.Tracking.Views;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Unity.Lifetime;
using PriraVik.Desktop.Link.ActionEvents.Tracking.Actions;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows;
using System;
using System.IO;

namespace PriraVik.Desktop.Link.ActionEvents.Tracking
{
    [Module(ModuleName = "Link Tracking Actions")]
    public class ModuleBootstrapper : IBaseModule
    {
        private readonly IUnityContainer _container;
        private readonly IRegionManager _regionManager;
        private readonly IApplicationMenuRegistry _menus;
        private readonly ILogger _logger;
        private readonly ISecuritySecuredItemRegistry _securityRegistry;

        public ModuleBootstrapper(IUnityContainer container, IRegionManager regionManager, IApplicationMenuRegistry menuRegistry, ILogger logger, ISecuritySecuredItemRegistry securityRegistry)
        {
            _container = container;
            _regionManager = regionManager;
            _menus = menuRegistry;
            _logger = logger;
            _securityRegistry = securityRegistry;
        }

        public string ModuleUniqueGUID
        {
            get
            {
                return "3f39312c-0c41-4fc7-8ad1-28d4c5bb57cd";
            }
        }

        /// <summary>
        /// Builds one module-level secured item from the menu entry's name and key, and hands it to
        /// the security registry in a single call.
        /// </summary>
        public void RegisterModuleSecurity()
        {
            var items = new List<SecuredItem>();

            items.Add(BaseSecurityItem.CreateModule(Models.Security.Menu.Name, Models.Security.Menu.Key));

            _securityRegistry.RegisterSecureItem(items);
        }
        public BitmapFrame MenuDisplayImage
        {
            get
            {
                string assemblyName = Assembly.GetExecutingAssembly().FullName;
                string imageName = @"Views/Images/Icon.png";
                var uri = new System.Uri("pack://application:,,,/" + assemblyName + ";component/" + imageName, System.UriKind.RelativeOrAbsolute);

                return BitmapFrame.Create(uri);

            }
        }
        public string ModuleDisplayName
        {
            get { return "Link Tracking Actions"; }
        }
        public string SettingPath
        {
            get
            {
                return Paths.SettingsPath;
            }
        }
        public string[] LogNames { get { return new string[] { "Link Tracking Actions" }; } }

        protected void RegisterViewsAndServices()
        {
            // ContainerControlledLifetimeManager keeps one shared flag instance for this
            // container, so every resolver sees the same state; the popup view and view model use
            // the default lifetime and get a new instance on each resolve.
            this._container.RegisterType<ITrackingAutoProcessFlag, TrackingAutoProcessFlag>(new ContainerControlledLifetimeManager());
            this._container.RegisterType<ITrackingAutoBatchActionPopupViewModel, TrackingAutoBatchActionPopupViewModel>();
            this._container.RegisterType<ITrackingAutoBatchActionPopupView, TrackingAutoBatchActionPopupView>();
            // A named registration, so this action sits beside other IAction registrations and is
            // resolved by that name instead of replacing them.
            this._container.RegisterType<IAction, AutoProcessShippingBatchAction>("TrackingBatchAction_20150517");

            RegisterBackup();
            this.RegisterModuleSecurity();
        }
        void RegisterBackup()
        {
        }

        #region IModule Members

        /// <summary>
        /// The module loader calls this entry point, and everything the module contributes is
        /// registered from here.
        /// </summary>
        public void Initialize()
        {
            RegisterViewsAndServices();
        }
        #endregion
    }
}

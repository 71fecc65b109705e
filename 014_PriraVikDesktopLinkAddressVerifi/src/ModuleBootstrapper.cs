/*
 * Registers this add-in with the host as a Prism module and gives the host the module's fixed
 * identity, display name, icon, settings path and log name. The constructor only stores the
 * injected services. Prism then calls Initialize, which maps the popup view and view model and the
 * named verify action in the Unity container, then registers the module's secured item.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using System.Reflection;
using PriraVik.Desktop.Link.AddressVerification.Models;
using PriraVik.Desktop.Link.AddressVerification.Views;
using PriraVik.Desktop.Link.AddressVerification.ViewModels;
using PriraVik.Desktop.Link.AddressVerification.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Interactions;
using PriraVik.Desktop.Link.AddressVerification.Actions;
using PriraVik.Desktop.Link.AddressVerification.Adapters;
using PriraVik.Desktop.Link.AddressVerification.Services.HardCopy;
using System.Windows;

namespace PriraVik.Desktop.Link.AddressVerification
{
    /// <summary>
    /// The ModuleName given here is the same text that ModuleDisplayName and the single LogNames
    /// entry return.
    /// </summary>
    [Module(ModuleName = "Link Address Verification Interaction")]
    public class ModuleBootstrapper : IBaseModule
    {
        IUnityContainer _container;
        IRegionManager _regionManager;
        IApplicationMenuRegistry _menus;
        private readonly ILogger _logger;
        ISecuritySecuredItemRegistry _securityRegistry;
        #region Constructor
        /// <summary>
        /// Only stores dependencies; nothing is registered until Initialize runs, so the container
        /// is not touched during construction.
        /// </summary>
        public ModuleBootstrapper(IUnityContainer container, 
            IRegionManager regionManager,
            IApplicationMenuRegistry menuRegistry,
            ILogger logger,
            ISecuritySecuredItemRegistry securityRegistry)
        {
            this._container = container;
            this._regionManager = regionManager;
            this._menus = menuRegistry;
            this._logger = logger;
            this._securityRegistry = securityRegistry;
        }
        #endregion
        #region IBaseModule Members
        public string ModuleUniqueGUID
        {
            get
            {
                return "b7cbd0a3-e557-40c0-9882-a5181d73a1ba";
            }
        }
        /// <summary>
        /// Wraps the one module-level secured item in a list, because the registry takes a
        /// collection, and hands it to the security registry.
        /// </summary>
        public void RegisterModuleSecurity()
        {
            List<SecuredItem> secureItemList = new List<SecuredItem>();
            secureItemList.Add(BaseSecurityItem.CreateModule(Security.Menu.Name, Security.Menu.Key));
            _securityRegistry.RegisterSecureItem(secureItemList);
        }
        public BitmapFrame MenuDisplayImage
        {
            get
            {
                const string resourcePath = "Views/Images/Icon.png";
                string assemblyShortName = Assembly.GetExecutingAssembly().GetName().Name;
                var bitmapUri = new Uri("pack://application:,,,/" + assemblyShortName + ";component/" + resourcePath, UriKind.RelativeOrAbsolute);
                return BitmapFrame.Create(bitmapUri);
            }
        }
        public string ModuleDisplayName
        {
            get
            {
                return "Link Address Verification Interaction";
            }
        }
        public string SettingPath
        {
            get
            {
                return Paths.SettingsPath;
            }
        }
        public string[] LogNames
        {
            get
            {
                // Returns a new one-element array on each access.
                return new string[] { "Link Address Verification Interaction" };
            }
        }
        #endregion
        /// <summary>
        /// The view model's constructor takes the view interface, so mapping both here lets one
        /// resolve of the view model interface build its view too.
        /// </summary>
        protected void RegisterViewsAndServices()
        {
            _container.RegisterType<IAddressVerificationActionSettingsPopupViewModel, AddressVerificationActionSettingsPopupViewModel>();
            _container.RegisterType<IAddressVerificationActionSettingsPopupView, AddressVerificationActionSettingsPopupView>();
            // Registered under a name so this IAction can sit beside other IAction registrations;
            // callers must resolve it by that exact name.
            _container.RegisterType<IAction, VerifyAction>("VerifyAction_NZ_20160805");
            // Security is registered last, after all type mappings are in place.
            RegisterBackup();
            RegisterModuleSecurity();
        }
        private void RegisterBackup()
        {
        }
        #region IModule Members
        public void Initialize()
        {
            RegisterViewsAndServices();
        }
        #endregion
    }
}

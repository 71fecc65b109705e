/*
 * Prism module entry point for the QubeVu scale. When the module loader calls Initialize, it
 * registers the scale implementation, its settings collection, and the settings popup view and
 * view model in the Unity container. The other members give the host the module's identifier,
 * display name, menu icon, settings path and log name.
 */
namespace PriraVik.Scale.QubeVu
{
    #region Using Directives

    using PriraVik.Client.Infrastructure;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
		using PriraVik.Client.Infrastructure.Services;
    using PriraVik.Client.Infrastructure.Services;
		using PriraVik.Client.Infrastructure.Settings;
		using PriraVik.Client.Infrastructure.DataProviders;
    using PriraVik.Scale.BusinessObjects.Services;
    using IScale = PriraVik.Scale.BusinessObjects.Services.IScale;
    using PriraVik.Scale.QubeVu.Properties;
    using PriraVik.Scale.QubeVu.Services;
    using PriraVik.Scale.QubeVu.Views;
    using PriraVik.Scale.QubeVu.ViewModels;
    using PriraVik.Scale.QubeVu.Models;
    using Microsoft.Practices.Prism.Events;
    using Microsoft.Practices.Prism.Modularity;
    using Microsoft.Practices.Prism.Regions;
    using Unity;
    using System;

    
    

    #endregion

    #region Module Boostrap

    /// <summary>
    /// Prism receives the same name constant used for display and logging.
    /// </summary>
    [Module(ModuleName = ModuleName.Name)]
    public class ModuleBootstrapper : IBaseModule , IModule
    {
        private IRegionManager _regionManager;
        private IUnityContainer _container;
        private IApplicationMenuRegistry _menus;
        private ILogger _logger;
        private ISecuritySecuredItemRegistry _securityRegistry;

        /// <summary>
        /// Stores the services injected when Prism creates the module; registration uses the
        /// container.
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
        /// Returns the constant from Security, so the identifier is fixed for every instance.
        /// </summary>
        public string ModuleUniqueGUID
        {
            get { return PriraVik.Scale.QubeVu.Models.Security.GUID; }
        }

        public void RegisterModuleSecurity()
        {
        }
        /// <summary>
        /// Builds a pack URI from the executing assembly's full name and the icon's resource path,
        /// then creates a new frame on each get.
        /// </summary>
        public System.Windows.Media.Imaging.BitmapFrame MenuDisplayImage
        {
            get
            {
                string path = System.Reflection.Assembly.GetExecutingAssembly().FullName;
                string RelitivePath = "Views/Images/Icon.png";
                string test = "pack://application:,,,/" + path + ";component/" + RelitivePath;
                return System.Windows.Media.Imaging.BitmapFrame.Create(new Uri(test, UriKind.RelativeOrAbsolute));
            }
        }
        public string ModuleDisplayName
        {
            get
            {
                return PriraVik.Scale.QubeVu.Models.ModuleName.Name;
            }
        }
        public string SettingPath
        {
            get { return Paths.SettingsPath; }
        }
        /// <summary>
        /// A single log name, matching the module name that ScaleImplemenation tags its log entries
        /// with.
        /// </summary>
        public string[] LogNames
        {
            get { return new string[] { PriraVik.Scale.QubeVu.Models.ModuleName.Name }; }
        }

        #region Initialize
        protected void RegisterViewsAndServices()
        {
            // Named registration "QubeVu", so consumers resolve this scale by that name. The
            // settings collection gets its own registration name on the next line.
            _container.RegisterType<IScale, ScaleImplemenation>("QubeVu");
            _container.RegisterType<ISettingsCollection, MyScaleSettings>("PriraVik_Scale3 Settings");
            // Unnamed registrations for the popup pair. The popup view model's constructor depends
            // on ISettingsPopupView.
            _container.RegisterType<ISettingsPopupViewModel, SettingsPopupViewModel>();
            _container.RegisterType<ISettingsPopupView, SettingsPopupView>();
            RegisterBackup();
            RegisterModuleSecurity();
        }
        private void RegisterBackup()
        {
        }
        /// <summary>
        /// Prism calls this when loading the module, and all container registration happens through
        /// it.
        /// </summary>
        public void Initialize()
        {
            RegisterViewsAndServices();
        }
        #endregion


    }

   
    #endregion
}

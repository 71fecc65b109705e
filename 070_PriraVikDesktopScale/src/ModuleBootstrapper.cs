/*
 * Prism module that wires the scale feature into the desktop client when Initialize is called.
 * Initialize runs RegisterViewsAndServices, which registers a named "Empty Scale" implementation,
 * the settings popup view and view model, the scale settings collection and a single MasterScale.
 * It then resolves that scale at once, adds an admin menu item only when
 * WriteDisplayFile.DisplayScale is true, and registers a setup screen. The setup screen and the
 * menu item share the module's fixed GUID and the Scale.png image.
 */
using Microsoft.Practices.Prism.Regions;
using Unity;
using Unity.Lifetime;
using Microsoft.Practices.Prism.Modularity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.Scale.Models;
using PriraVik.Desktop.Scale.Services;
using PriraVik.Desktop.Scale.ViewModels;
using PriraVik.Desktop.Scale.Views;
using System.Windows.Media.Imaging;
using System;
using System.Reflection;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;

namespace PriraVik.Desktop.Scale
{
    [Module(ModuleName = "Scale Provider")]
    public class ModuleBootstrapper : IBaseModule
    {
        private readonly IUnityContainer _container;
        private readonly IRegionManager _regionManager;
        private readonly IApplicationMenuRegistry _menus;
        private readonly ILogger _logger;
        private readonly ISecuritySecuredItemRegistry _securityRegistry;

        public ModuleBootstrapper(IUnityContainer container, IRegionManager regionManager, 
            IApplicationMenuRegistry menuRegistry, ILogger logger, 
            ISecuritySecuredItemRegistry securityRegistry)
        {
            _container = container;
            _regionManager = regionManager;
            _menus = menuRegistry;
            _logger = logger;
            _securityRegistry = securityRegistry;
        }



        public string ModuleUniqueGUID
        {
            // Fixed identifier passed as the menu item's owner and as the setup screen's
            // SecurityKey.
            get { return "deeaf8cf-192c-497f-8dc6-2e3c26e9ee3f"; }
        }

        public void RegisterModuleSecurity()
        {
            
        }


        public BitmapFrame MenuDisplayImage
        {
            get
            {
                var dllName = Assembly.GetExecutingAssembly().FullName;
                const string imagePath = @"Views/Images/Scale.png";

                // Each get builds a new BitmapFrame from a pack URI into this assembly's embedded
                // Views/Images/Scale.png, with the assembly's full name in the URI.
                return BitmapFrame.Create(new Uri("pack://application:,,,/" + dllName + ";component/" + imagePath, UriKind.RelativeOrAbsolute));
            }
        }

        public string ModuleDisplayName
        {
            get { return "Scale Provider"; }
        }

        public string SettingPath
        {
            get { return Paths.SettingsPath; }
        }

        public string[] LogNames
        {
            get { return new[] { this.ModuleDisplayName }; }
        }

        protected void RegisterViewsAndServices()
        {
            // Named registration, so it is resolved only by the name "Empty Scale" and does not
            // replace an unnamed IScale registration.
            _container.RegisterType<PriraVik.Scale.BusinessObjects.Services.IScale, ScaleNotSelected>("Empty Scale");
            _container.RegisterType<IScaleSettingsPopupViewModel, ScaleSettingsPopupViewModel>();
            _container.RegisterType<IScaleSettingsPopupView, ScaleSettingsPopupView>();

            _container.RegisterType<ISettingsCollection, MasterScaleSettings>("Scale Settings");

            // ContainerControlledLifetimeManager keeps one MasterScale per container, so every
            // resolve of this IScale returns the same instance.
            _container.RegisterType<PriraVik.Client.Infrastructure.Services.IScale, MasterScale>(new ContainerControlledLifetimeManager());

            // Resolving now builds the MasterScale singleton during module initialization instead
            // of on first use; the container keeps it, so the result is not stored here.
            _container.Resolve<PriraVik.Client.Infrastructure.Services.IScale>();

            if (WriteDisplayFile.DisplayScale)
            {
                _menus.RegisterMenuItem("Scale Setup",
                                        "Scale Setup",
                                        typeof (ScaleSettingsPopupViewModel),
                                        this.ModuleUniqueGUID,
                                        MenuType.Admin,
                                        this.MenuDisplayImage);
            }
            // Neither RegisterBackup nor RegisterModuleSecurity has a body, so
            // RegisterSetupScreens is the only call here that has any effect.
            RegisterBackup();
            RegisterModuleSecurity();
            RegisterSetupScreens();
        }

        private void RegisterSetupScreens()
        {
            var setup = _container.Resolve<IConfigurationScreenService>();

            // Relative pack path built from the assembly's short name, unlike MenuDisplayImage,
            // which uses the full name.
            var imagePath = "/" + Assembly.GetAssembly(typeof(ModuleBootstrapper)).GetName().Name + ";component/" + @"Views/Images/Scale.png";

            // Shown under peripherals, not integrations; opening it uses the same view model as
            // the Scale Setup menu item.
            var screen = new ConfigurationScreenItem()
            {
                Peripherals = true,
                Integration = false,
                Name = "Scale",
                ImagePackPath = imagePath,
                ViewModelType = typeof(ScaleSettingsPopupViewModel),
                EventGUID = "",
                Enabled = true,
                PriraVikRestricted = false,
                SecurityKey = ModuleUniqueGUID
            };

            setup.Add(screen);
        }

        private void RegisterBackup()
        {
        }


        public void Initialize()
        {
            // Single entry point; all registrations happen in this call.
            RegisterViewsAndServices();
        }
    }
}

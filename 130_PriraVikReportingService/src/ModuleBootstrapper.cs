/*
 * Prism module entry point for the reporting service. The container passes in the Unity container,
 * region manager, menu registry, logger and security registry; RegisterModuleSecurity adds the
 * module's secured item, and Initialize registers the service types, creates the reporting service
 * at once and adds an advanced settings screen guarded by the same security key.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Database.BaseDBContext;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Unity.Lifetime;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Imaging;

namespace PriraVik.Reporting.Service
{
    [Module(ModuleName = "PriraVik Reporting Service")]
    public class ModuleBootstrapper : IBaseModuleNonGraphic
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

        /// <summary>
        /// Loads the upload image embedded in this assembly through a pack URI built from the
        /// assembly's full name; a new BitmapFrame is created on every read.
        /// </summary>
        public BitmapFrame MenuDisplayImage
        {
            get
            {
                string asmName = System.Reflection.Assembly.GetExecutingAssembly().FullName;
                string fileName = @"Views/Images/Upload.png";
                Uri resouceLocater = new Uri("pack://application:,,," + "/" + asmName + ";component/" + fileName, UriKind.RelativeOrAbsolute);
                return BitmapFrame.Create(resouceLocater);
            }
        }

		/// <summary>
		/// Registers one secured module item whose name and key come from the Security.Menu model;
		/// the settings screen added in Initialize uses the same key.
		/// </summary>
		public void RegisterModuleSecurity()
		{
            List<SecuredItem> securedMenu = new List<SecuredItem>();
            securedMenu.Add(BaseSecurityItem.CreateModule(PriraVik.Reporting.Service.Models.Security.Menu.Name, PriraVik.Reporting.Service.Models.Security.Menu.Key));
            _securityRegistry.RegisterSecureItem(securedMenu);
        }

		public void Initialize()
        {
            // A failure anywhere stops the remaining registrations and is logged. If the service
            // constructor throws, the settings screen is never added.
            try
            {
                // The single-instance lifetime makes every resolve of IReportingService return one
                // shared ReportingService, while the provider gets a new instance on each resolve.
                _container.RegisterType<IReportingService, ReportingService>(new ContainerControlledLifetimeManager());
                _container.RegisterType<IReportingServiceProvider, ReportingServiceProvider>();

                // The result is discarded: resolving here only forces the shared service to be
                // built during module start, and the container keeps it for later callers.
                _container.Resolve<IReportingService>();

                _container.RegisterType<ICloudCommunicationService, CloudCommunicationService>();
                _container.RegisterType<ViewModels.IReportingServiceSettingsViewModel, ViewModels.ReportingServiceSettingsViewModel>();
                _container.RegisterType<Views.IReportingServiceSettingsView, Views.ReportingServiceSettingsView>();
                // Named registration, so it can sit beside other ICodeFirstMigrateable
                // registrations that use different names.
                _container.RegisterType<ICodeFirstMigrateable, UpdateDatabase>("Reporting Svc");

                //Registering the Settings menu
                IConfigurationScreenService configurationScreenService = _container.Resolve<IConfigurationScreenService>();
                // Reading MenuDisplayImage here loads the image once more just to get its text for
                // ImagePackPath.
                ConfigurationScreenItem configurationScreenModel = new ConfigurationScreenItem()
                {
                    Advanced = true,
                    Name = "PriraVik Reporting Service",
                    ImagePackPath = MenuDisplayImage.ToString(),
                    ViewModelType = typeof(ViewModels.ReportingServiceSettingsViewModel),
                    EventGUID = "",
                    Enabled = true,
                    PriraVikRestricted = true,
                    SecurityKey = PriraVik.Reporting.Service.Models.Security.Menu.Key
                };
                configurationScreenService.Add(configurationScreenModel);
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, not the stack trace.
                _logger.Log("ModuleBootstrapper.Initialize error:\n" + ex.Message, "PriraVik Reporting Service", Priority.None, 0, TraceEventType.Error);
            }
        }

        public string ModuleUniqueGUID { get { return "3268D818-3BAC-48DB-ACA1-48569844BEB6"; } }
        public string SettingPath
        {
            get { return Paths.SettingsPath; }
        }

        public string ModuleDisplayName { get { return "PriraVik Reporting Service"; } }

	}
}

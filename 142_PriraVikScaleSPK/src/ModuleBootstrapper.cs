using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Scale.BusinessObjects.Services;
using IScale = PriraVik.Scale.BusinessObjects.Services.IScale;
using PriraVik.Scale.SPK.Models;
using PriraVik.Scale.SPK.Properties;
using PriraVik.Scale.SPK.Services;
using PriraVik.Scale.SPK.ViewModels;
using PriraVik.Scale.SPK.Views;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Unity.Lifetime;
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace PriraVik.Scale.SPK
{
	/// <summary>
	/// Used by Prism to manage our module, like setting type mappings so services/classes can be used by constructor injection
	/// </summary>
	[Module(ModuleName = ModuleName.Name)]
    public class ModuleBootstrapper : IBaseModule
    {

        #region Class Level Declarations

        private IUnityContainer _container;
        private IRegionManager _regionManager;
        private IApplicationMenuRegistry _menus;
        private ILogger _logger;
        private ISecuritySecuredItemRegistry _securityRegistry;

        #endregion //Class Level Declarations

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="container"></param>
        /// <param name="regionManager"></param>
        /// <param name="menuRegistry"></param>
        /// <param name="logger"></param>
        /// <param name="securityRegistry"></param>
        public ModuleBootstrapper(IUnityContainer container, IRegionManager regionManager, IApplicationMenuRegistry menuRegistry, ILogger logger, ISecuritySecuredItemRegistry securityRegistry)
        {
            _container = container;
            _regionManager = regionManager;
            _menus = menuRegistry;
            _logger = logger;
            _securityRegistry = securityRegistry;
        }

        #endregion //Constructors

        #region IBaseModule Members

        /// <summary>
        /// Unique IBaseModule Identifier
        /// </summary>
        public string ModuleUniqueGUID
        {
            // Fixed text returned on every call, so the module keeps the same identifier across
            // runs.
            get { return "3C503FEA-ABD1-443A-A5A6-374324EB656C"; }
        }

        /// <summary>
        /// Registers the module's security options
        /// </summary>
        public void RegisterModuleSecurity()
        {
        }

        /// <summary>
        /// Image to display on the menu
        /// </summary>
        public BitmapFrame MenuDisplayImage
        {
            get
            {
                //this is supposed <module name>.dll but somehow matching assembly name, otherwise fails
                string assemblyName = Assembly.GetExecutingAssembly().FullName;
                string imagePath = "Views/Images/Icon.png";
                string resourcePath = String.Format("pack://application:,,,/{0};component/{1}", assemblyName, imagePath);
                return BitmapFrame.Create(new Uri(resourcePath, UriKind.RelativeOrAbsolute));
            }
        }

        /// <summary>
        /// Friendly name displayed in a lot of places.  Not used to define module as IUnityContainer.RegisterType
        /// </summary>
        public string ModuleDisplayName
        {
            // Same constant as the Module attribute, so the display name and the Prism module name
            // never differ.
            get { return ModuleName.Name; }
        }

        /// <summary>
        /// Consumes the Lobby path to create its own base path in the Lobby directory
        /// </summary>
        public string SettingPath
        {
            get
            {
                return Paths.SettingsPath;
            }
        }

        /// <summary>
        /// The unique names of the logs this module make use of
        /// </summary>
        public string[] LogNames
        {
            // A new array on each call, so a caller that changes it does not affect later callers.
            get { return new string[] { "Scale SPK" }; }
        }

        #endregion //IBaseModule Members

        #region Protected Methods

		/// <summary>
		/// Used by Prism to do all the normal View/ViewModel and service registration
		/// </summary>
        protected void RegisterViewsAndServices()
        {
            // Registered under a name and without a lifetime manager, so each resolve of this name
            // creates a new ScaleImplemenation.
            _container.RegisterType<IScale, ScaleImplemenation>("SPK Dimensionalizer");
            // This registration name is repeated as a string in ReadSPKScale; both must be kept
            // identical.
            _container.RegisterType<PriraVik.Client.Infrastructure.Settings.ISettingsCollection, MyScaleSettings>("PriraVik.Scale.SPK Settings");
            _container.RegisterType<ISettingsPopupViewModel, SettingsPopupViewModel>();
            _container.RegisterType<ISettingsPopupView, SettingsPopupView>();
            // One shared instance, so a single listener owns the serial port; its constructor
            // opens the port on first resolve.
            _container.RegisterType<IReadSPKScale, ReadSPKScale>(new ContainerControlledLifetimeManager());
            RegisterBackup();
            RegisterModuleSecurity();
        }//End: RegisterViewsAndServices

        private void RegisterBackup()
        {
        }//End: RegisterBackup

		#endregion //Protected Methods

		#region Public Methods

        /// <summary>
        /// This is the method driven by Prism (via ModuleAttribute...better known as a convention)
        /// </summary>
        public void Initialize()
        {
            // Only registers types; the port stays closed until something first resolves
            // IReadSPKScale.
            RegisterViewsAndServices();
        }//End: Initialize

		#endregion //Public Methods
    }//End: Class ModuleBootstrapper
}//End: Namespace

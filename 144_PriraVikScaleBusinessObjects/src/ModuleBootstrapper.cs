using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using System;
using System.Reflection;
using System.Windows.Media.Imaging;

namespace PriraVik.Scale.BusinessObjects
{
    /// <summary>
    /// The module name here matches ModuleDisplayName, LogNames and ModuleName.Name; keep all four
    /// the same when renaming.
    /// </summary>
    [ModuleAttribute(ModuleName = "Scale Business Objects")]
    public class ModuleBootstrapper : IBaseModule, IModule
    {
        #region Variable

        private IUnityContainer _container; //Prism object
        private IRegionManager _regionManager; //Prism Region Manager
        private readonly IApplicationMenuRegistry _menus;
        private readonly PriraVik.Client.Infrastructure.Adapters.Logging.ILogger _logger;
        private readonly ISecuritySecuredItemRegistry _securityRegistry;
        #endregion

        #region	Constructors

        /// <summary>
        /// Prism builds this through Unity, so every parameter must be registered in the container
        /// before the module loads.
        /// </summary>
        public ModuleBootstrapper(IUnityContainer container,
            IRegionManager regionManager,
            IApplicationMenuRegistry menuRegistry,
            PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger,
            ISecuritySecuredItemRegistry securityRegistry)
        {
            _container = container;
            _regionManager = regionManager;
            _menus = menuRegistry;
            _logger = logger;
            _securityRegistry = securityRegistry;
        }
        #endregion

        #region Properties

        public string ModuleUniqueGUID
        {
            get
            {
                // Must stay equal to Security.GUID, which holds the same string for the module's
                // secured items.
                return "bed02e54-5e93-45fa-a993-9cc2f50d3b10";
            }
        }

        public void RegisterModuleSecurity()
        {

        }
        /// <summary>
        /// This is a required property implemented as IModule.
        /// Gets an image to be used as the icon in the module menu associated with this module. Can be overridden to customize the image.
        /// </summary>
        /// <value>The menu display image.</value>
        public BitmapFrame MenuDisplayImage
        {
            get
            {
                // FullName includes version, culture and public key token, so the pack URI names
                // this exact assembly build.
                string AssemVersion = Assembly.GetExecutingAssembly().FullName;
                string ImageSource = "Views/Images/Icon.png";

                // The icon must be compiled into this assembly as a Resource at
                // Views/Images/Icon.png, or Create throws when the menu reads this property.
                return BitmapFrame.Create(new Uri("pack://application:,,,/" + AssemVersion + ";component/" + ImageSource, UriKind.RelativeOrAbsolute));
            }
        }

        /// <summary>
        /// This is a required property implemented as IModule.
        /// Gets the name to display for this module. Can be overridden to customize.
        /// </summary>
        /// <value>Display name.</value>
        public string ModuleDisplayName
        {
            get { return "Scale Business Objects"; }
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
            get { return new[] { "Scale Business Objects" }; }
        } 

        #endregion

        #region Overrides
        /// <summary>
        /// Registers the module's services and security.
        /// </summary>
        protected void RegisterViewsAndServices()
        {
            this.RegisterBackup();
            this.RegisterModuleSecurity();
        }
        private void RegisterBackup()
        {
        }

        /// <summary>
        /// Prism calls this once after construction; nothing is added to the container or regions
        /// here.
        /// </summary>
        public void Initialize()
        {
            this.RegisterViewsAndServices();
        }

        #endregion

    }
}

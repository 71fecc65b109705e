/*
 * Registers the Returns Technology upload service with the Prism host. The constructor stores the
 * injected container, region manager, menu registry, logger and security registry. Initialize
 * registers UploadRequestService under a name and adds it to the transaction store. The properties
 * give the host the module's fixed identity, display name, embedded menu icon, settings folder and
 * log names. RegisterModuleSecurity adds one secured module item built from the Security model.
 */
#region using statements

using PriraVik.BusinessObjects.ReturnsTechnology.Services;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Extensions;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Transaction.ReturnsTechnology.Services;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Media.Imaging;
using System.IO;
using PriraVik.Client.Infrastructure.Transaction;

#endregion

//Namespace
namespace PriraVik.Transaction.ReturnsTechnology
{
    /// <summary>
    /// This literal matches ModuleName.Name; change both together.
    /// </summary>
    [Module(ModuleName = "Returns Technology API")]

    public class ModuleBootstrapper : IBaseModule
    {

        #region Private Members
        private IUnityContainer _container;
        private IRegionManager _regionManager;
        private IApplicationMenuRegistry _menus;
        private ILogger _logger;
        private ISecuritySecuredItemRegistry _securityRegistry;
        #endregion

        #region Constructor
        public ModuleBootstrapper(IUnityContainer container, IRegionManager regionManager, IApplicationMenuRegistry menuRegistry, ILogger logger, ISecuritySecuredItemRegistry securityRegistry)
        {
            _container = container;
            _regionManager = regionManager;
            _menus = menuRegistry;
            _logger = logger;
            _securityRegistry = securityRegistry;
        }
        #endregion


        #region IBaseModule  Properties

        /// <summary>
        /// The module's Global Unique Identifier 
        /// </summary>
        public string ModuleUniqueGUID => Models.Security.GUID;
        public void RegisterModuleSecurity()
        {
            // One module-level secured item is built from Security.Menu. Its getter creates a new
            // description on each read, so Name and Key come from two separate instances that hold
            // the same constant values.
            var list = new System.Collections.Generic.List<Client.Infrastructure.Security.SecuredItem>
            {
                Client.Infrastructure.Security.BaseSecurityItem.CreateModule(Models.Security.Menu.Name,
                Models.Security.Menu.Key)
            };
            _securityRegistry.RegisterSecureItem(list);
        }
        /// <summary>
        /// Module's menu image item 
        /// </summary>
        public BitmapFrame MenuDisplayImage
        {
            get
            {
                // Builds a pack URI into this assembly's own resources from its full name,
                // ;component/ and the relative path; a new BitmapFrame is created on every read.
                var assemblyName = Assembly.GetExecutingAssembly().FullName;
                string path = "Views/Images/Icon.png";
                var uri = new Uri("pack://application:,,,/" + assemblyName + ";component/" + path, UriKind.RelativeOrAbsolute);
                return BitmapFrame.Create(uri);
            }
        }

        /// <summary>
        /// Display name for module tiles and menus.
        /// </summary>
        public string ModuleDisplayName => Models.ModuleName.Name;

        public string SettingPath => Paths.SettingsPath;

        /// <summary>
        /// Returns a new one-element array on each read, holding the same name the upload service
        /// passes to the logger.
        /// </summary>
        public string[] LogNames => new string[] { Models.ModuleName.Name };
        #endregion

        #region Protected Methods
        /// <summary>
        /// Register all dependency objects.
        /// </summary>
        protected void RegisterViewsAndServices()
        {
            //Service Registry
            //This is where we add our service endpoints in PriraVik.BusinessObjects.ReturnsTechnology
      
            _container.RegisterType<IReturnsTechnologyUpload, UploadRequestService>("RT_Upload_API");

            // The service is registered under the name RT_Upload_API, so it must be resolved by
            // that name. Resolve throws unless ITransactionStore is already registered before this
            // module initializes. The mapping ties the interface to the concrete type under a
            // display label.
            var transactionStore = _container.Resolve<ITransactionStore>();
            transactionStore.TransactionMappedTypes.Add(new TransactionStoreMapping(typeof(IReturnsTechnologyUpload), typeof(UploadRequestService), "RT Upload Service"));
        }
        /// <summary>
        /// Registers the backup.
        /// </summary>
        private void RegisterBackup()
        {

        }
        #endregion

        #region Initialization
        /// <summary>
        /// Framework activation method, this is where the module app's are registered.
        /// </summary>
        public void Initialize()
        {
            // Only service registration runs here; RegisterModuleSecurity is a separate entry
            // point.
            RegisterViewsAndServices();

        }
        #endregion

    }
}

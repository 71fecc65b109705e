/*
 * Prism module entry point for the List Manager web service. When the module system calls
 * Initialize, it registers ListManagerService in the Unity container as the IListManagerService
 * implementation named "SALM Web Services" and adds a matching mapping to the shared transaction
 * store. The other members give the host the module's identity: its GUID and display name from the
 * Models classes, the settings path, a single log name, no menu image, and an empty list of
 * secured items.
 */
using System.Reflection;
using System.Windows.Media.Imaging;
using Microsoft.Practices.Prism.Regions;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Modularity;
using Unity;
using PriraVik.ListManager.WebServices;
using PriraVik.Client.Infrastructure.Security;
using System.Collections.Generic;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.ListManager.WebService.Models;
using PriraVik.LargeBatch.BusinessObjects.Services;

namespace PriraVik.ListManager.WebService
{
    /// <summary>
    /// The same constant names the module in Prism's catalog, in ModuleDisplayName and in LogNames.
    /// </summary>
    [Module(ModuleName = Models.ModuleName.Name)]
    public class ModuleBootstrapper : IBaseModule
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
        public string ModuleUniqueGUID { get { return Models.Security.GUID; } }

        public void RegisterModuleSecurity()
        {
            var securedItems = new List<SecuredItem>();
            // Registers an empty list, so the module contributes no secured items.
            _securityRegistry.RegisterSecureItem(securedItems);
        }
        public BitmapFrame MenuDisplayImage
        {
            get
            {
                return null;
            }
        }
        public string ModuleDisplayName { get { return ModuleName.Name; } }
        public string SettingPath
        {
            get { return Paths.SettingsPath; }
        }
        public string[] LogNames
        {
            get
            {
                return new[] { ModuleName.Name };
            }
        }

        protected void RegisterViewsAndServices()
        {
            // This is a named registration, so it is resolved by the name "SALM Web Services"; an
            // unnamed Resolve of IListManagerService does not pick up this mapping.
            _container.RegisterType<IListManagerService, ListManagerService>("SALM Web Services");
            var transStore = _container.Resolve<ITransactionStore>();
            // Resolves the transaction store from the container, so it must already be registered
            // before Initialize runs.
            transStore.TransactionMappedTypes.Add(new TransactionStoreMapping(typeof(IListManagerService), typeof(ListManagerService), "Web List Manager Upload"));
        }
        private void RegisterProductCode()
        {

        }
        private void RegisterBackup()
        {

        }
        /// <summary>
        /// Prism calls this once when the module loads; registration happens here and not in the
        /// constructor.
        /// </summary>
        public void Initialize()
        {
            RegisterViewsAndServices();
        }
    }
}

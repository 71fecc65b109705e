/*
 * Plugs the returns module into the host: the container supplies its services through the
 * constructor, and Initialize runs the registrations in a fixed order. First come the sender
 * username and password extended data items, then a backup step with an empty body, then the
 * module's secured item. The remaining members report the module's identity to the host: its GUID,
 * display name, menu image, settings path and log names.
 */
using PriraVik.BusinessObjects.ReturnsTechnology.Models;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;

namespace PriraVik.BusinessObjects.ReturnsTechnology
{
    [Module(ModuleName = ModuleName.Name)]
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

        public string ModuleUniqueGUID
        {
            get { return Security.GUID; }
        }

        public void RegisterSenderExtendedItems()
        {
            // Resolves the extended data store from the container at call time; each item files a
            // key under the Sender grouping together with its display label.
            var ss = _container.Resolve<IExtendedData>();
            ss.Add(new ExtendedDataItem(ExtendedDataGroupingKeys.Sender, SenderExtendedItems.RT_USERNAME, "RT_USERNAME"));
            ss.Add(new ExtendedDataItem(ExtendedDataGroupingKeys.Sender, SenderExtendedItems.RT_PASSWORD, "RT_PASSWORD"));
        }

        public void RegisterModuleSecurity()
        {
            // Name and Key come from two separate reads of Menu, each of which builds a new but
            // identical description.
            var items = new List<SecuredItem>
            {
                BaseSecurityItem.CreateModule(Security.Menu.Name,Security.Menu.Key)
            };

            _securityRegistry.RegisterSecureItem(items);
        }

        public BitmapFrame MenuDisplayImage
        {
            get
            {
                // Builds a pack URI into this assembly's resources and loads a new frame on every
                // read; the image must be built into this assembly at that path for the load to
                // succeed.
                var assemblyName = System.Reflection.Assembly.GetExecutingAssembly().FullName;
                string uriStr = "Views/Images/Returns64.png";
                Uri uri = new Uri("pack://application:,,,/" + assemblyName + ";component/" + uriStr, UriKind.RelativeOrAbsolute);
                return BitmapFrame.Create(uri);
            }
        }

        public string ModuleDisplayName
        {
            get { return ModuleName.Name; }
        }

        public string SettingPath
        {
            get { return Paths.SettingsPath; }
        }

        public string[] LogNames
        {
            get { return new[] { ModuleName.Name }; }
        }

        protected void RegisterViewsAndServices()
        {
            RegisterSenderExtendedItems();
            RegisterBackup();
            RegisterModuleSecurity();
        }

        private void RegisterBackup()
        {
        }

        public void Initialize()
        {
            RegisterViewsAndServices();
        }
    }
}

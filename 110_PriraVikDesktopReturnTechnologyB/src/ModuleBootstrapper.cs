using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Media.Imaging;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.ReturnsTechnology;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.ServiceJobs;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.ReturnTechnology.Batch.Models;
using PriraVik.Desktop.ReturnTechnology.Batch.AsyncOperations;
using PriraVik.Desktop.ReturnTechnology.Batch.Models.Security;
using PriraVik.Desktop.ReturnTechnology.Batch.Services;
using PriraVik.Desktop.ReturnTechnology.Batch.TaaSJob;
using PriraVik.Desktop.ReturnTechnology.Batch.ViewModels;
using PriraVik.Desktop.ReturnTechnology.Batch.Views;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Unity.Lifetime;
using static PriraVik.Desktop.ReturnTechnology.Batch.Security;

namespace PriraVik.Desktop.ReturnTechnology.Batch
{
    /// <summary>
    /// Defines the ModuleBootstrapper class for the ReturnsTechnology_BatchUpload service.
    /// </summary>
    [Module(ModuleName = "Returns Tech Upload")]
    public class ModuleBootstrapper : IBaseModule
    {
        private IUnityContainer _container;
        private IRegionManager _regionManager;
        private IApplicationMenuRegistry _menus;
        private ILogger _logger;
        private ISecuritySecuredItemRegistry _securityRegistry;


        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleBootstrapper"/> class.
        /// </summary>
        /// <param name="container">Unity Contianer.</param>
        /// <param name="regionManager">Region Manager.</param>
        /// <param name="menuRegistry">Menu Registry.</param>
        /// <param name="logger">Logger Service.</param>
        public ModuleBootstrapper(IUnityContainer container, IRegionManager regionManager, IApplicationMenuRegistry menuRegistry, ILogger logger, ISecuritySecuredItemRegistry securityRegistry)
        {
            // The constructor only stores dependencies. Nothing is registered with the host until
            // Initialize runs.
            _container = container;
            _regionManager = regionManager;
            _menus = menuRegistry;
            _logger = logger;
            _securityRegistry = securityRegistry;
        }

        /// <summary>
        /// Gets the Unique GUID for the ReturnsTechnology_BatchUpload service.
        /// </summary>
        public string ModuleUniqueGUID
        {
            // This value must match ModuleUniqueID and the registration name in
            // RegisterProductCode. The three are separate literals, so change them together.
            get { return "RT-2652-40f1-8c4a-7325498ef9f8"; }
        }

        /// <summary>
        /// Registers the modules security.
        /// </summary>
        public void RegisterModuleSecurity()
        {
            List<SecuredItem> securedItems = new List<SecuredItem>();
            // The item is keyed by Menu.Key, the same key passed to RegisterMenuItem, so the two
            // registrations must stay in step.
            securedItems.Add(BaseSecurityItem.CreateModule(Menu.Name, Menu.Key));
            _securityRegistry.RegisterSecureItem(securedItems);
        }

        /// <summary>
        /// Gets the menu display image for the ReturnsTechnology_BatchUpload service.
        /// </summary>
        /// <value>The menu display image.</value>
        public BitmapFrame MenuDisplayImage
        {
            get
            {
                string razorAssemblyName = Assembly.GetExecutingAssembly().FullName;
                string imageSource = "Views/Images/Returns64.png";

                // The image must be compiled into this assembly as a resource at
                // Views/Images/Returns64.png, or it cannot be loaded. Each read creates a new
                // frame.
                Uri uri = new Uri("pack://application:,,,/" + razorAssemblyName + ";component/" + imageSource, UriKind.RelativeOrAbsolute);
                return BitmapFrame.Create(uri);
            }
        }

        /// <summary>
        /// Gets the module's display name for the ReturnsTechnology_BatchUpload service.
        /// </summary>
        public string ModuleDisplayName
        {
            get { return "Returns Tech Upload"; }
        }

        /// <summary>
        /// Gets the Setting Location for the ReturnsTechnology_BatchUpload service.
        /// </summary>
        /// <value>The setting location.</value>
        public string SettingPath
        {
            get { return Paths.SettingsPath; }
        }

        /// <summary>
        /// Gets the LogNames for ReturnsTechnology_BatchUpload Module.
        /// </summary>
        public string[] LogNames
        {
            get
            {
                string[] str = new string[]{"Returns Tech Upload"};
                return str;
            }
        }

        /// <summary>
        /// Registers the views and services defined in this assembly with the container.
        /// </summary>
        protected void RegisterViewsAndServices()
        {
            _container.RegisterType<IMainViewModel, MainViewModel>();
            _container.RegisterType<IMainView, MainView>();
            _container.RegisterType<ILoadBatchesAsyncOperation, LoadBatchesAsyncOperation>();

            // Spaces become line breaks, so the launch pad caption shows one word per line. The
            // second argument keeps the single-line name.
            _menus.RegisterMenuItem("Returns Tech Upload".Replace(" ", Environment.NewLine), "Returns Tech Upload", typeof(MainViewModel), Menu.Key, MenuType.LaunchPad, MenuDisplayImage);

            // Service Job Models
            _container.RegisterType<PriraVik.Client.Infrastructure.ServiceJobs.IToolboxServiceJob, ReturnsTechnology_TaasJob_TaaSJob>("RT_Batch_Upload_20211210_NZ");
            _container.RegisterType<IReturnsTechnology_TaasJob_TaaSJobConfiguration_PopupViewModel, ReturnsTechnology_TaasJob_TaaSJobConfiguration_PopupViewModel>();
            _container.RegisterType<IReturnsTechnology_TaasJob_TaaSJobConfiguration_PopupView, ReturnsTechnology_TaasJob_TaaSJobConfiguration_PopupView>();
            _container.RegisterType<IGetBatches, GetLinkBatches>();

            RegisterBackup();
            RegisterModuleSecurity();
            RegisterProductCode();

            BatchReg.RegisterBatch(_container);
        }

        private void RegisterProductCode()
        {
            ProductCodeSolutionType productCodeSolutionType = new ProductCodeSolutionType
            {
                ModuleName = "Returns Tech Upload",
                ModuleUniqueID = "RT-2652-40f1-8c4a-7325498ef9f8",
                SolutionIdentifier = "ZWH",
                ThreeDigitSolutionIdentifierUsed = true     
            };
            // The container-controlled lifetime makes this one shared instance. It is registered
            // under the module ID, so it is resolved by that name and not as the default
            // IProductCodeSolutionType.
            _container.RegisterInstance<IProductCodeSolutionType>("RT-2652-40f1-8c4a-7325498ef9f8", productCodeSolutionType, new ContainerControlledLifetimeManager());
        }

        private void RegisterBackup()
        {
        }

        /// <summary>
        /// Initializes the ReturnsTechnology_BatchUpload Operations module.
        /// </summary>
        public void Initialize()
        {
            // Prism calls this once the module is loaded. All container, menu, security and
            // product-code registration happens here.
            RegisterViewsAndServices();
        }
    }
}

/*
 * Prism module that wires the Large Batch feature into the host shell. The host builds it with the
 * container, region manager, menu registry, logger and security registry, then calls Initialize.
 * Initialize runs RegisterViewsAndServices, which maps views, view models and services in the
 * Unity container. It then adds the menu entry and registers the batch plugins, the product code,
 * the secured module item and two extended-data fields. The fields stored by the constructor are
 * the only state, and these registration steps share them.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.ServiceJobs;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Views;
using PriraVik.Desktop.LargeBatch.Models;
using PriraVik.Desktop.LargeBatch.Models.Returns;
using PriraVik.Desktop.LargeBatch.Services;
using PriraVik.Desktop.LargeBatch.TaaSJob;
using PriraVik.Desktop.LargeBatch.ViewModels;
using PriraVik.Desktop.LargeBatch.Views;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Unity.Lifetime;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Media.Imaging;
using System;

namespace PriraVik.Desktop.LargeBatch
{

    [Microsoft.Practices.Prism.Modularity.Module(ModuleName = "Large Batch")]
    public class ModuleBootstrapper : IBaseModule
    {
        IUnityContainer _container;
        IRegionManager _regionManager;
        IApplicationMenuRegistry _menus;
        ILogger _logger;
        ISecuritySecuredItemRegistry _securityRegistry;

        public ModuleBootstrapper(IUnityContainer container, IRegionManager regionManager, IApplicationMenuRegistry menuRegistry, ILogger logger, ISecuritySecuredItemRegistry securityRegistry)
            : base()
        {
            _container = container;
            _regionManager = regionManager;
            _menus = menuRegistry;
            _logger = logger;
            _securityRegistry = securityRegistry;
        }


        /// <summary>
        /// The same literal appears again as ProductCodeSolutionType.ModuleUniqueID in
        /// RegisterProductCode, so changing one without the other makes the two ids differ.
        /// </summary>
        public string ModuleUniqueGUID => "19aff707-0551-4e6f-90a4-69f4d9ef2068";

        /// <summary>
        /// Registers one secured item for the module, built from Models.Security.Menu Name and Key.
        /// The menu entry registered in RegisterViewsAndServices uses the same Key.
        /// </summary>
        public void RegisterModuleSecurity()
        {
            //  WHEN YOU CREATE A NEW SCREEN MODEL, YOU ADD THE ITEMS HERE
            //      - You COULD just use the designation for the next items, but if you do, if the framework gets upgraded and name changes get 
            //          addressed, you will have to come back and fix it.

            System.Collections.Generic.List<PriraVik.Client.Infrastructure.Security.SecuredItem> Items = new System.Collections.Generic.List<PriraVik.Client.Infrastructure.Security.SecuredItem>();
            Items.Add(PriraVik.Client.Infrastructure.Security.BaseSecurityItem.CreateModule(PriraVik.Desktop.LargeBatch.Models.Security.Menu.Name, PriraVik.Desktop.LargeBatch.Models.Security.Menu.Key));
            _securityRegistry.RegisterSecureItem(Items);
        }

        /// <summary>
        /// Builds a pack URI to the embedded Views/Images/File40.png of this assembly and decodes
        /// it into a new BitmapFrame on every read.
        /// </summary>
        public BitmapFrame MenuDisplayImage
        {
            get
            {
                string assemblyName = Assembly.GetExecutingAssembly().FullName;

                string resourcePath = @"Views/Images/File40.png";

                Uri uriToImage = new Uri(@"pack://application:,,,/" + assemblyName + ";component/" + resourcePath, UriKind.RelativeOrAbsolute);
                return BitmapFrame.Create(uriToImage);
            }
        }


        public string ModuleDisplayName => "Large Batch";

        public string SettingPath => Paths.SettingsPath;

        /// <summary>
        /// Builds a new one-element array on each read.
        /// </summary>
        public string[] LogNames
        {
            get
            {
                var names = new List<string>();
                names.Add("Large Batch");
                return names.ToArray();
            }
        }
        /// <summary>
        /// RegisterType without a lifetime manager gives a new instance on every resolve. Only
        /// IRunningBatchJobs is held as one shared instance. The menu label replaces the space with
        /// NewLine, so "Large Batch" shows on two lines.
        /// </summary>
        protected void RegisterViewsAndServices()
        {
            _container.RegisterType<IMainViewModel, MainViewModel>(); //The UNITY container maps the viewmodel to the view.
            _container.RegisterType<IMainView, MainView>();//The UNITY container maps the viewmodel to the view.

            _container.RegisterType<IExcelFile, ExcelFile>();

            _container.RegisterType<IDataLayer, BasicDataLayer>();
            _container.RegisterType<ISettingsPopupViewModel, SettingsPopupViewModel>();
            _container.RegisterType<ISettingsPopupView, SettingsPopupView>();
                
            _container.RegisterType<IExportTypePopupViewModel, ExportTypePopupViewModel>();
            _container.RegisterType<IExportTypePopupView, ExportTypePopupView>();

           
            _container.RegisterType<ILargeBatch_TaaSJobConfiguration_PopupViewModel, LargeBatch_TaaSJobConfiguration_PopupViewModel>();
            _container.RegisterType<ILargeBatch_TaaSJobConfiguration_PopupView, LargeBatch_TaaSJobConfiguration_PopupView>();
            // This is a named registration. The name is the job type plus a fixed id, and
            // resolving this job by name needs that exact string.
            _container.RegisterType<PriraVik.Client.Infrastructure.ServiceJobs.IToolboxServiceJob, PriraVik.Desktop.LargeBatch.TaaSJob.LargeBatch_TaaSJob>("LargeBatch_TaaSJob" + "-" + "edbf9a8d-271f-4c61-a886-248802e5cd67"); //Don't delete the name
            _container.RegisterType<IGetBatches, GetBatchesService>();
            _container.RegisterType<ISelfContainedJob, SelfContainedLargeJob>();
            // Named registration, so this is resolved by the name "Large Batch Settings" rather
            // than as the default ISettingsCollection.
            _container.RegisterType<ISettingsCollection, ModuleSettings>("Large Batch Settings");
            _container.RegisterType<IDatabaseService, LargeBatchService>();
            // ContainerControlledLifetimeManager keeps one RunningJobs for the container's
            // lifetime, so every consumer sees the same running-job state.
            _container.RegisterType<IRunningBatchJobs, RunningJobs>(new ContainerControlledLifetimeManager());
          
          

            //Registers menu item with the shell.
            _menus.RegisterMenuItem("Large Batch".Replace(" ", System.Environment.NewLine),"Large Batch", typeof(MainViewModel), Models.Security.Menu.Key, MenuType.DPConformance, MenuDisplayImage);
           
            //Registers the Plugin
            RegisterBatch.RegisterBatches(_container);

            //Registers ProductCode
            RegisterProductCode();
            //Registers Backup Service
            RegisterBackup();
            RegisterModuleSecurity();

            //Registers listmanager
            RegisterListManagerAdditionalInformation();
        }

        private void RegisterProductCode()
        {
            // Holds this module's solution identifier "ZFW" with the three-digit flag set, keyed
            // by the module id.
            var ProductCodeSolutionType = new ProductCodeSolutionType();   //solutionIdentifier in ProductCodes11 
            ProductCodeSolutionType.ModuleName = "Large Batch";
            ProductCodeSolutionType.ModuleUniqueID = "19aff707-0551-4e6f-90a4-69f4d9ef2068";
            ProductCodeSolutionType.SolutionIdentifier = "ZFW";
            ProductCodeSolutionType.ThreeDigitSolutionIdentifierUsed = true;

            // The container keeps this one instance, and resolving IProductCodeSolutionType with
            // the module id returns it.
            _container.RegisterInstance<IProductCodeSolutionType>(ProductCodeSolutionType.ModuleUniqueID, ProductCodeSolutionType, new ContainerControlledLifetimeManager());
        }

        /// <summary>
        /// The host must already have registered IExtendedData, because Unity cannot build an
        /// interface on its own and Resolve throws otherwise. Adds two Sender-grouped fields, each
        /// with a key and a display label.
        /// </summary>
        public void RegisterListManagerAdditionalInformation()
        {
            var service = _container.Resolve<IExtendedData>();

            service.Add(new ExtendedDataItem(ExtendedDataGroupingKeys.Sender, "SALM_CUSTID_20211007", "SALM Customer ID"));
            service.Add(new ExtendedDataItem(ExtendedDataGroupingKeys.Sender, "SALM_UUID_20211007", "SALM UUID"));
        }


        private void RegisterBackup()
        {
        }

        /// <summary>
        /// Prism's entry point. All registration happens here, after the constructor has stored the
        /// injected services.
        /// </summary>
        public void Initialize()
        {
            RegisterViewsAndServices();
        }
    }
}

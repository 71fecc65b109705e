/*
 * Prism module bootstrapper for the Rate Health Check feature. The constructor only stores the
 * injected container, region manager, menu registry, logger and security registry, and all the
 * work happens when Initialize calls RegisterViewsAndServices. That method maps service
 * interfaces, named scheduler jobs, popup views and the main view into the Unity container, and
 * creates the batch-status singleton. It then adds the menu entry with its icon from
 * MenuDisplayImage, passes the container to RegisterBatch, and finally registers the module's
 * secured item. DownloadItems is a serializable holder for one download request's address, port,
 * identifiers and download types.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.ServiceJobs;
using PriraVik.Client.Infrastructure.Services;
using static PriraVik.Desktop.RateValidation.Models.Security;
using PriraVik.Desktop.RateValidation.Services;
using PriraVik.Desktop.RateValidation.TaaSJob;
using PriraVik.Desktop.RateValidation.ViewModels;
using PriraVik.Desktop.RateValidation.Views;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using System;
using System.Collections.Generic;

using Unity.Lifetime;
using IToolboxServiceJob = PriraVik.Client.Infrastructure.ServiceJobs.IToolboxServiceJob;
namespace PriraVik.Desktop.RateValidation
{
    /// <summary>
    /// The module name here is the same text as ModuleDisplayName, LogNames and the menu caption,
    /// but each is a separate literal, so a rename has to touch every one of them.
    /// </summary>
    [Module(ModuleName = "Rate Health Check")]
    public class ModuleBootstrapper : IBaseModule
    {
        #region Fields...
        IUnityContainer _container;
        IRegionManager _regionManager;
        IApplicationMenuRegistry _menus;
        ILogger _logger;
        ISecuritySecuredItemRegistry _securityRegistry;
        #endregion
        #region Constructors...
        /// <summary>
        /// Receives its collaborators from the container and only stores them; nothing is
        /// registered until Initialize runs.
        /// </summary>
        public ModuleBootstrapper(IUnityContainer container, IRegionManager regionManager, IApplicationMenuRegistry menuRegistry, ILogger logger, ISecuritySecuredItemRegistry securityRegistry)
        {
            _container = container;
            _regionManager = regionManager;
            _menus = menuRegistry;
            _logger = logger;
            _securityRegistry = securityRegistry;
        }
        #endregion
        #region Properties...
        public string ModuleUniqueGUID
        {
            get
            {
                return "2ccb75a8-3186-4eb9-ac70-645712be157f";
            }
        }
        public void RegisterModuleSecurity()
        {
            // A single module-level entry built from Menu.Name and Menu.Key; the menu item
            // registered in RegisterViewsAndServices uses the same Menu.Key, so the two have to
            // stay in step.
            List<SecuredItem> items = new List<SecuredItem>() { BaseSecurityItem.CreateModule(Menu.Name, Menu.Key) };
            _securityRegistry.RegisterSecureItem(items);
        }
        public System.Windows.Media.Imaging.BitmapFrame MenuDisplayImage
        {
            get
            {
                try
                {
                    System.Reflection.Assembly execAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                    string assemblyName = execAssembly.FullName;
                    string resourceLocation = "Views/Images/Icon.png";
                    System.Windows.Media.Imaging.BitmapFrame bfImage = System.Windows.Media.Imaging.BitmapFrame.Create(new Uri(@"pack://application:,,,/" + assemblyName + ";component/" + resourceLocation, UriKind.RelativeOrAbsolute));
                    return bfImage;
                }
                catch (Exception)
                {
                    // Any failure, such as a missing resource or a malformed URI, yields null, so
                    // the menu entry is registered without an image instead of initialization
                    // failing.
                    return null;
                }
            }
        }
        public string ModuleDisplayName
        {
            get
            {
                return "Rate Health Check";
            }
        }
        #region Implements IBaseModule
        /// <summary>
        /// IBaseModule.SettingPath implementation
        /// </summary>
        public string SettingPath
        {
            get
            {
                return Paths.SettingsPath;
            }
        }
        /// <summary>
        /// IBaseModule.LogNames implementation
        /// </summary>
        public string[] LogNames
        {
            get
            {
                // A new one-element array is returned on each read, so callers can't change the
                // module's list through the array they get.
                return new string[] { "Rate Health Check" };
            }
        }
        #endregion
        #endregion
        #region Methods...
        /// <summary>
        /// Registers module items with Unity
        /// </summary>
        protected void RegisterViewsAndServices()
        {
            _container.RegisterType<IAddSender, AddSender>();
            _container.RegisterType<IGetFSMSAccounts, GetFSMSAccounts>();
            _container.RegisterType<IDownloadRates, DownloadRates>();
            _container.RegisterType<IFSMSRateStatus, FSMSRateStatus>();
            _container.RegisterType<IFSMSDownloadStatus, FSMSDownloadeStatus>();
            _container.RegisterType<IMeterLogger, MeterLogger>();
            _container.RegisterType<IUploadStatusToFactor, UploadStatusToFactor>();
            _container.RegisterType<IFSMSRateDownloadNeed, FSMSRateDownloadNeed>();
            // Registered with a container-controlled lifetime, so every resolve returns one shared
            // instance; the Resolve on the next line creates that instance now, during module
            // initialization, instead of on first use.
            _container.RegisterType<IFSMSCurrentBatchStatus, FSMSCurrentBatchStatus>(new ContainerControlledLifetimeManager());
            _container.Resolve<IFSMSCurrentBatchStatus>();

            //Prism Scheduler Service Jobs
            try
            {
                // Named registrations let several IToolboxServiceJob implementations live under
                // one interface; each name must be distinct, because registering the same type and
                // name again replaces the earlier mapping.
                _container.RegisterType<IToolboxServiceJob, RateJob>("RVA-D8EC-47FF-9AC9-0A5731F54A11");
                _container.RegisterType<IToolboxServiceJob, DownloadFSMS>("RVA-FSMSDownload-9AC9-0A5731F54A11");
                _container.RegisterType<IToolboxServiceJob, ImportFSMSMeters>("RVA-FSMSMeters-0A5731F54A11");
                _container.RegisterType<IToolboxServiceJob, RateFactorDownloadFullJob>("RVA-RateDownloadFactor-20210428");

                _container.RegisterType<IJobConfigViewModelPopupViewModel, JobConfigViewModelPopupViewModel>();
                _container.RegisterType<IJobConfigViewModelPopupView, JobConfigViewModelPopupView>();

                _container.RegisterType<ITasSFSMSRateDownloadConfigPopupViewModel, TasSFSMSRateDownloadConfigPopupViewModel>();
                _container.RegisterType<ITasSFSMSRateDownloadConfigPopupView, TasSFSMSRateDownloadConfigPopupView>();

                _container.RegisterType<ITaaSMeterDownloadConfigPopupViewModel, TaaSMeterDownloadConfigPopupViewModel>();
                _container.RegisterType<ITaaSMeterDownloadConfigPopupView, TaaSMeterDownloadConfigPopupView>();

                _container.RegisterType<IRateDownloadJobPopupViewModel, RateDownloadJobPopupViewModel>();
                _container.RegisterType<IRateDownloadJobPopupView, RateDownloadJobPopupView>();

            }
            catch (Exception)
            {
            }

            //End of Prism Jobs

            _container.RegisterType<IMainViewModel, MainViewModel>();
            _container.RegisterType<IMainView, MainView>();           
            _container.RegisterType<IConfiguratonPopupViewModel, ConfiguratonPopupViewModel>();
            _container.RegisterType<IConfiguratonPopupView,ConfiguratonPopupView>();

            
            // The first argument turns spaces into line breaks, so the caption "Rate Health Check"
            // shows as three lines, "Rate", "Health" and "Check", while the second argument keeps
            // the one-line text; Menu.Key ties the entry to the secured item from
            // RegisterModuleSecurity.
            _menus.RegisterMenuItem("Rate Health Check".Replace(" ", Environment.NewLine),
                "Rate Health Check",
                typeof(MainViewModel),
                PriraVik.Desktop.RateValidation.Models.Security.Menu.Key,
                MenuType.Other,
                MenuDisplayImage);

            // Passes the same container on after the module's own services, jobs and views are
            // registered.
            RegisterBatch.RegisterBatches(_container);

            //Register Misc Values
            RegisterBackup();
            // Security is registered last, after the menu entry that shares its key.
            RegisterModuleSecurity();
        }

        void RegisterBackup()
        {
        }

        /// <summary>
        /// Configures the module
        /// </summary>
        public void Initialize()
        {
            //Registering module's views and services 
            RegisterViewsAndServices();
        }
        #endregion
    }

    [Serializable]
    public class DownloadItems
    {
        /// <summary>
        /// IpAddress, TransID, Meter and DownLoadFlag start empty, Port starts at 0 and
        /// DownloadTypes starts as an empty list that can be added to at once; AccountNumber keeps
        /// its default of null.
        /// </summary>
        public DownloadItems()
        {
            IpAddress = string.Empty;
            Port = 0;
            TransID = string.Empty;
            Meter = string.Empty;
            DownLoadFlag = string.Empty;

            DownloadTypes = new List<DownloadType>();

        }
        public string IpAddress { get { return _ipAddress; } set { _ipAddress = value; } }
        public int Port { get { return _port; } set { _port = value; } }
        public string TransID { get { return _transID; } set { _transID = value; } }
        public string Meter { get { return _meter; } set { _meter = value; } }
        public string AccountNumber { get { return _accountNumber; } set { _accountNumber = value; } }
        public string DownLoadFlag { get { return _downLoadFlag; } set { _downLoadFlag = value; } }
        /// <summary>
        /// The setter accepts any list, null included, and replaces the one created in the
        /// constructor.
        /// </summary>
        public List<DownloadType> DownloadTypes { get { return _downloadTypes; } set { _downloadTypes = value; } }

        /// <summary>
        /// Because the class is marked Serializable, these fields rather than the properties make
        /// up the serialized form, so renaming or retyping a field changes that form.
        /// </summary>
        string _ipAddress;
        int _port;
        string _transID;
        string _meter;
        string _accountNumber;
        string _downLoadFlag;
        List<DownloadType> _downloadTypes;


 

    }
}

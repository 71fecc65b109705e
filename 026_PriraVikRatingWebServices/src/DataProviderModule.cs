using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Rating.BusinessObjects;
using Microsoft.Practices.Prism.Modularity;
using Unity;

namespace PriraVik.Rating.WebServices
{
    /// <summary>
    ///<para>The Data Provider module for Web Services Rating.</para> 
    ///<para>1. Class Implements the IBaseModuleNonGraphic Interface from BCL. It allows us to store nonGraphical Data in the Respective FirstGen UI. On Module Initialization, if the Rating Service is selected in user preferences, the Module is Initialized by ModuleManager, in turn calling the corresposning router. </para>
    /// </summary>
    [Module(ModuleName = "Web Services Rating")]
    public class DataProviderModule : IBaseModuleNonGraphic
    {
        #region Private Members

        private IUnityContainer _container;
        #endregion

        #region Constructor
        /// <summary>
        /// Default Constructor for DataProviderModule
        /// </summary>
        /// <param name="container"></param>
        public DataProviderModule(IUnityContainer container)
        {
            _container = container;
        }
        #endregion

        #region Inherited default Properties of IBaseModuleNonGraphic
        /// <summary>
        /// Provides a unique indentifier for this module, stored as string. Implements the IBaseModuleNonGraphicInterface
        /// </summary>
        public string ModuleUniqueGUID
        {
            get
            {
                // This fixed identifier must stay unchanged, because settings and mappings saved
                // under it would otherwise no longer match the module.
                return "477b9a88-48e6-4867-bcf7-5ef2dfd3f7b8";
            }
        }

        /// <summary>
        /// Store unique settings for this module. Implements the IBaseModuleNonGraphicInterface
        /// </summary>
        public string SettingPath
        {
            get { return Paths.SettingsPath; }
        }

        /// <summary>
        /// Unique name for the module
        /// </summary>
        public string ModuleDisplayName
        {
            get { return "Web Services Rating"; }
        }
        #endregion

        #region Inherited Methods of IBaseModuleNonGraphic

        /// <summary>
        /// Class to Initialize the Non-Graphical Module for Rating. Implements from IBaseModuleNonGraphic. In turn this is Initialized by the ModuleManager in UI.
        /// </summary>
        public void Initialize()
        {
            // Initialize runs when the module manager loads this module; the registration must
            // finish before a transaction tries to resolve this provider.
            try
            {
                //Register the data provider in the Transaction Store Mapping, so that a transaction previously initiated can use the DataProvider to display the related UI elements.
                RegisterKnownTranscationTypes();
            }
            catch (System.Exception e)
            {
                // Any failure during registration is thrown on, so the module loader reports it.
                string message = e.Message;
                throw;
            }
        }

        /// <summary>
        /// Register security Roles for the Module. Implements from IBaseModuleNonGraphic
        /// </summary>
        public void RegisterModuleSecurity()
        {
            //>Nothing to do.
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Private Method to Register the KnownTransaction Types
        /// </summary>
        private void RegisterKnownTranscationTypes()
        {

            // The registration is named, so it adds an IRate implementation beside any other
            // providers instead of replacing the default unnamed one.
            _container.RegisterType<IRate, WebServicesRating>("Web Services Rating");
            // The type registered here and the mapping added below share the name "Web Services
            // Rating", so a stored transaction resolves the same IRate implementation that the
            // container registered.
            _container.Resolve<ITransactionStore>().TransactionMappedTypes.Add(new TransactionStoreMapping(
                                                                                    typeof(IRate),
                                                                                   typeof(WebServicesRating),
                                                                                   "Web Services Rating", true));
        }
        #endregion
    }
}

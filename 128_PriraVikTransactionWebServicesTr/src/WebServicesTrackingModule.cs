/*
 * Prism module that, when initialized, registers the web services tracking, SPOD download, email
 * notification and freight download implementations in the Unity container under named
 * registrations. It also records the same interface-to-type pairs in the transaction store, which
 * is how DownloadSPOD later finds its ITrackShipment provider. The module exposes a secured item
 * whose key combines the display name without spaces and the module GUID, and which is denied by
 * default.
 */
using System;
using Unity;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Adapters.Data;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Constants;
using System.Windows.Controls;

using PriraVik.BusinessObjects.ConsolidationData;
using PriraVik.BusinessObjects.Types;
using PriraVik.BusinessObjects.Tracking;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.BusinessObjects.Security;


namespace PriraVik.Transaction.WebServices.Tracking
{
    /// <summary>
    /// The module name and the display name both use the same ConstantsCore value.
    /// </summary>
    [ModuleAttribute(ModuleName = ConstantsCore.TrackingWebServicesProvider)]
    public class WebServicesTrackingModule : IBaseModuleNonGraphic
    {
        #region Constructors
        public WebServicesTrackingModule(IUnityContainer container)
        {
            _container = container;
        }
        #endregion

        #region Fields
        private IUnityContainer _container;

        
        #endregion

        #region Properties
        /// <summary>
        /// A new SecuredItem is built on each read.
        /// </summary>
        public PriraVik.Client.Infrastructure.Security.SecuredItem ModuleSecuredItem
        {
            get
            {
                SecuredItem item = new SecuredItem();
                item.DefaultAllowed = false;
                // A display name of "Ab Cd" gives the key "AbCd_" followed by the GUID.
                item.KeyName = this.ModuleDisplayName.Replace(" ", "") + "_" + ModuleUniqueGUID;
                item.Description = "Module: " + ModuleDisplayName;
                return (item);
            }
        }
        public void RegisterModuleSecurity()
        {
            // Nothing to do in current implementation.
        }
        #endregion
        public void Initialize()
        {
            // Named registrations let several implementations of one interface coexist; resolving
            // one directly from the container needs the same name.
            _container.RegisterType<ITrackShipment, TrackShipment>(ConstantsTransaction.WebServicesTracking);
            _container.RegisterType<IDownloadSPOD, DownloadSPOD>(ConstantsTransaction.WebServicesSpodDownload);
            _container.RegisterType<ISendEmailAlert, EmailNotification>(ConstantsTransaction.EmailNotification);
            _container.RegisterType<IDownloadFreight, DownloadFreight>(ConstantsTransaction.WebServicesFreightDownload);
         
           // The transaction store must already be registered in the container when Initialize
           // runs, otherwise Resolve fails. Each Initialize call appends these mappings again.
           ITransactionStore objtransactionstore = _container.Resolve<ITransactionStore>();
           objtransactionstore.TransactionMappedTypes.Add(new TransactionStoreMapping(typeof(ITrackShipment), typeof(TrackShipment), ConstantsTransaction.WebServicesTracking));
           objtransactionstore.TransactionMappedTypes.Add(new TransactionStoreMapping(typeof(IDownloadSPOD), typeof(DownloadSPOD), ConstantsTransaction.WebServicesSpodDownload));
           objtransactionstore.TransactionMappedTypes.Add(new TransactionStoreMapping(typeof(ISendEmailAlert), typeof(EmailNotification), "Web Services Email Notification"));
           objtransactionstore.TransactionMappedTypes.Add(new TransactionStoreMapping(typeof(IDownloadFreight), typeof(DownloadFreight), ConstantsTransaction.WebServicesFreightDownload));
        }

        private void RegisterKnownTranscationTypes()
        {
        }

        #region Interface Members
      
    
        public string ModuleUniqueGUID
        {
            get { return "2929C47A-1CB2-4A0D-9A60-9D4B66E660C5"; }
        }
        public string SettingPath
        {
            get { return Paths.SettingsPath; }
        }
        public string ModuleDisplayName
        {
            get { return ConstantsCore.TrackingWebServicesProvider; }
        }
        #endregion

 
    }
}

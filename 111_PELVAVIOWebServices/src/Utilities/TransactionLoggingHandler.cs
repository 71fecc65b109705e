using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Linq;

namespace PELVAVIO.WebServices.Utilities
{
    /// <summary>
    /// Forwards each stage of a web service call to the host's transaction processing service and
    /// event aggregator, so every stage is tagged with the same name and GUID.
    /// </summary>
    class TransactionLoggingHandler
    {
        IUnityContainer _Container;
        ILogger _Logger;
        IEventAggregator _EventAggregator;

        [InjectionConstructor]
        internal TransactionLoggingHandler(IUnityContainer container, ILogger logger, IEventAggregator eventAggregator)
        {
            this._Container = container;
            this._Logger = logger;
            this._EventAggregator = eventAggregator;
        }

        #region ILoggingTransactionAPIManager

        /// <summary>
        /// Indicates that transaction object has been created and can request to be cancelled
        /// </summary>
        /// <param name="inputObject">Input PELVAVIO object used to create API transaction </param>
        /// <returns>Is this transaction canceled</returns>
        internal bool BeforeTransactionCreated(string Name, string GUID, object inputObject, int index = 0)
        {
            // Stays false when there is no container or no processing service, so the call goes
            // ahead when nothing is listening.
            bool canceled = false;

            if (_Container != null)
            {
                ITransactionProcessingService transactionprocessor = _Container.Resolve<ITransactionProcessingService>();
                if (transactionprocessor != null)
                {
                    TransactionSendingEventArgs TSEAobj = new TransactionSendingEventArgs();
                    TSEAobj.InputObject = inputObject;
                    TSEAobj.TransactionProvider = "WSDL";
                    TSEAobj.TransactionGUID = GUID;
                    TSEAobj.TransactionName = Name;
                    TSEAobj.TransactionType = TransactionType.DesktopClient;
                    transactionprocessor.BeforeTranslationOfObjectToTransaction(TSEAobj);
                    canceled = TSEAobj.RequestCancel;
                    // This only changes the local parameter, so a replacement input set by a
                    // listener never reaches the caller.
                    inputObject = TSEAobj.InputObject;
                }
            }
            return canceled;
        }

        /// <summary>
        /// Listeners see both the input object and the serialized request and can cancel before it
        /// is sent.
        /// </summary>
        internal bool BeforeSendTransaction(string Name, string GUID, object inputObject, object transaction, int index = 0)
        {
            bool canceled = false;
            // Resolving on every call picks up whatever processing service is registered at that
            // moment.
            if (_Container != null)
            {
                ITransactionProcessingService transactionprocessor = _Container.Resolve<ITransactionProcessingService>();
                if (transactionprocessor != null)
                {
                    TransactionSendingEventArgs TSEAobj = new TransactionSendingEventArgs();
                    TSEAobj.TransactionProvider = "WSDL";
                    TSEAobj.InputObject = inputObject;
                    TSEAobj.TransactionGUID = GUID;
                    TSEAobj.TransactionName = Name;
                    TSEAobj.Transaction = transaction;
                    // The package index is passed here and at the later stages, but not at the
                    // creation stage.
                    TSEAobj.PackageIndex = index;
                    TSEAobj.TransactionType = TransactionType.DesktopClient;

                    transactionprocessor.BeforeSendTransaction(TSEAobj);

                    canceled = TSEAobj.RequestCancel;
                }
            }
            return canceled;
        }

        /// <summary>
        /// Indicates that we have gotten results back from the API execution, returning if it should be cancled or not
        /// </summary>
        /// <param name="transaction">Object before serialization into the XML and out of the wire</param>
        /// <param name="outputTransaction">XML as serialized after coming off the wire</param>
        /// <returns>Is this transaction canceled</returns>
        internal bool AfterSendTransaction(string Name, string GUID, object inputObject, object transaction, object outputTransaction, int index = 0)
        {
            // Same null handling as the earlier stages: no container or service means not
            // canceled.
            bool canceled = false;
            if (_Container != null)
            {
                ITransactionProcessingService transactionprocessor = _Container.Resolve<ITransactionProcessingService>();
                if (transactionprocessor != null)
                {
                    TransactionSendingEventArgs TSEAobj = new TransactionSendingEventArgs();
                    TSEAobj.InputObject = inputObject;
                    TSEAobj.TransactionGUID = GUID;
                    TSEAobj.TransactionName = Name;
                    TSEAobj.Transaction = transaction;
                    TSEAobj.TransactionProvider = "WSDL";
                    TSEAobj.OutputTransaction = outputTransaction;
                    TSEAobj.PackageIndex = index;
                    // The output object is cleared at this stage; it is only supplied once the
                    // reply has been converted.
                    TSEAobj.OutputObject = null;
                    TSEAobj.TransactionType = TransactionType.DesktopClient;

                    transactionprocessor.AfterSendTransaction(TSEAobj);

                    canceled = TSEAobj.RequestCancel;
                }
            }

            return canceled;
        }

        /// <summary>
        /// Indicates that we have converted our transaction back into a .NET object, returning if it should be cancled or not
        /// </summary>
        /// <param name="inputObject">PELVAVIOWebService object that was converted to XML to create this transaction</param>
        /// <param name="transaction">Object before serialization into the XML and out of the wire</param>
        /// <param name="outputTransaction">XML as serialized after coming off the wire</param>
        /// <param name="outputObject">PELVAVIOWebService object that should always look identical to the inputObject</param>
        /// <returns>Is this transaction canceled</returns>
        internal bool AfterTransactionConvertedToObject(string Name, string GUID, object inputObject, object transaction, object outputTransaction, object outputObject, int index = 0)
        {
            // Last cancel point, with the request, the raw reply and the converted object all
            // available.
            bool canceled = false;
            if (_Container != null)
            {
                ITransactionProcessingService transactionprocessor = _Container.Resolve<ITransactionProcessingService>();
                if (transactionprocessor != null)
                {
                    TransactionSendingEventArgs TSEAobj = new TransactionSendingEventArgs();
                    TSEAobj.InputObject = inputObject;
                    TSEAobj.TransactionGUID = GUID;
                    TSEAobj.TransactionName = Name;
                    TSEAobj.TransactionProvider = "WSDL";
                    TSEAobj.Transaction = transaction;
                    TSEAobj.OutputTransaction = outputTransaction;
                    TSEAobj.OutputObject = outputObject;
                    TSEAobj.PackageIndex = index;
                    TSEAobj.TransactionType = TransactionType.DesktopClient;

                    transactionprocessor.AfterTransactionConvertedToObject(TSEAobj);
                    canceled = TSEAobj.RequestCancel;
                }
            }

            return canceled;
        }
        #endregion

        #region Standardized Calls to Eventing

        /// <summary>
        /// Publishes a raw request or reply string on the shared sent/received event; the server
        /// field is always empty.
        /// </summary>
        internal void TransactionSent(string transaction, TransacationType transactionType = TransacationType.Transaction, ReportingServiceData reportData = null)
        {
            TransactionEventArgs transactionEventArgs = new TransactionEventArgs()
            {
                TransacationSource = "WSDL",
                Transacation = transaction,
                TransacationType = transactionType,
                Server = string.Empty,
            };

            //If we have reportdata use it else just use the transaction event args to publish
            if (reportData != null && reportData.IsEnabled)
            {
                // Copies field by field onto the args' own reporting data, so that object must
                // already exist.
                transactionEventArgs.ReportingServiceData.ModuleName = reportData.ModuleName;
                transactionEventArgs.ReportingServiceData.Service = reportData.Service;
                transactionEventArgs.ReportingServiceData.Source = reportData.Source;
                transactionEventArgs.ReportingServiceData.Count = reportData.Count;
                transactionEventArgs.ReportingServiceData.IsEnabled = true;
            }

            _EventAggregator.GetEvent<TransacationSentReceivedEvent>().Publish(transactionEventArgs);
        }
        #endregion
    }
}

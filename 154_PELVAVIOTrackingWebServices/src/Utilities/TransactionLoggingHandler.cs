/*
 * Passes each stage of a tracking transaction to the container's ITransactionProcessingService and
 * publishes raw request and reply text on the event aggregator. Each of the four stage methods
 * looks up the service, fills a new TransactionSendingEventArgs with the name, GUID, provider and
 * the objects available at that stage, and calls the matching hook. Each then returns the args'
 * RequestCancel flag. With no container or no service, they do nothing and return false. For each
 * page, PelvavioTrack calls before-created, before-send, after-send and after-converted in that
 * order, and calls TransactionSent for both outgoing and incoming text.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using PELVAVIO.Tracking.WebServices.Models;

namespace PELVAVIO.Tracking.WebServices.Utilities
{
    /// <summary>
    /// This class allows you to do before after tranaction handling.  
    /// The constants contain the hookup to the currently injected ones.
    /// </summary>
    internal class TransactionLoggingHandler
    {
        #region Private Fields

        private IUnityContainer _Container;
        private ILogger _Logger;
        private IEventAggregator _EventAggregator;
        /// <summary>
        /// Every args object and event from this class is tagged with this provider name.
        /// </summary>
        private const string _TransactionProvided = Constants.TRANSACTION_LOGGING_HANDLER_TRANSACTION_PROVIDER;

        #endregion Private Fields

        #region Constructor

        /// <summary>
        /// Class Constructor to set privates
        /// </summary>
        /// <param name="container"></param>
        /// <param name="logger"></param>
        /// <param name="eventAggregator"></param>
        internal TransactionLoggingHandler(IUnityContainer container, ILogger logger, IEventAggregator eventAggregator)
        {
            // The container may be null, in which case the stage methods return false;
            // TransactionSent uses only the aggregator.
            _Container = container;
            _Logger = logger;
            _EventAggregator = eventAggregator;
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Raise an event as the transaction is about to be created
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="GUID"></param>
        /// <param name="inputObject"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        internal bool BeforeTransactionCreated(string Name, string GUID, object inputObject, Int32 index = 0)
        {
            // Defaults to false, so a missing container or service never asks for cancellation.
            var requestCancel = false;

            if (_Container != null)
            {
                // The service is looked up on each call, not cached in a field.
                var iTransactionProcessingService = _Container.Resolve<ITransactionProcessingService>();
                if (iTransactionProcessingService != null)
                {
                    TransactionSendingEventArgs transactionSendingEventArgs = new TransactionSendingEventArgs();
                    transactionSendingEventArgs.InputObject = inputObject;
                    transactionSendingEventArgs.TransactionProvider = _TransactionProvided;
                    transactionSendingEventArgs.TransactionGUID = GUID;
                    transactionSendingEventArgs.TransactionName = Name;
                    // All four stage methods tag their args as TransactionType.Validation.
                    transactionSendingEventArgs.TransactionType = TransactionType.Validation;
                    iTransactionProcessingService.BeforeTranslationOfObjectToTransaction(transactionSendingEventArgs);
                    // RequestCancel is read back after the hook returns and becomes the method's
                    // result.
                    requestCancel = transactionSendingEventArgs.RequestCancel;
                    inputObject = transactionSendingEventArgs.InputObject;
                }
            }
            return requestCancel;
        }

        /// <summary>
        /// Raise an event as the transaction is about to be sent
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="GUID"></param>
        /// <param name="inputObject"></param>
        /// <param name="transaction"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        internal bool BeforeSendTransaction(string Name, string GUID, object inputObject, object transaction, Int32 index = 0)
        {
            var requestCancel = false;

            if (_Container != null)
            {
                var iTransactionProcessingService = _Container.Resolve<ITransactionProcessingService>();
                if (iTransactionProcessingService != null)
                {
                    // Unlike BeforeTransactionCreated, this stage also carries the serialized
                    // transaction and the package index.
                    TransactionSendingEventArgs transactionSendingEventArgs = new TransactionSendingEventArgs();
                    transactionSendingEventArgs.TransactionProvider = _TransactionProvided;
                    transactionSendingEventArgs.InputObject = inputObject;
                    transactionSendingEventArgs.TransactionGUID = GUID;
                    transactionSendingEventArgs.TransactionName = Name;
                    transactionSendingEventArgs.Transaction = transaction;
                    transactionSendingEventArgs.PackageIndex = index;
                    transactionSendingEventArgs.TransactionType = TransactionType.Validation;

                    iTransactionProcessingService.BeforeSendTransaction(transactionSendingEventArgs);
                    requestCancel = transactionSendingEventArgs.RequestCancel;
                }
            }
            return requestCancel;
        }

        /// <summary>
        /// Raise an event as the transaction is about to be converted back to an object
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="GUID"></param>
        /// <param name="inputObject"></param>
        /// <param name="transaction"></param>
        /// <param name="outputTransaction"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        internal bool AfterSendTransaction(string Name, string GUID, object inputObject, object transaction, object outputTransaction, Int32 index = 0)
        {
            var requestCancel = false;

            if (_Container != null)
            {
                var iTransactionProcessingService = _Container.Resolve<ITransactionProcessingService>();
                if (iTransactionProcessingService != null)
                {
                    TransactionSendingEventArgs transactionSendingEventArgs = new TransactionSendingEventArgs();
                    transactionSendingEventArgs.InputObject = inputObject;
                    transactionSendingEventArgs.TransactionGUID = GUID;
                    transactionSendingEventArgs.TransactionName = Name;
                    transactionSendingEventArgs.Transaction = transaction;
                    transactionSendingEventArgs.TransactionProvider = _TransactionProvided;
                    // The reply text goes in OutputTransaction, and OutputObject is left null; the
                    // deserialized reply is passed only in AfterTransactionConvertedToObject.
                    transactionSendingEventArgs.OutputTransaction = outputTransaction;
                    transactionSendingEventArgs.PackageIndex = index;
                    transactionSendingEventArgs.OutputObject = null;
                    transactionSendingEventArgs.TransactionType = TransactionType.Validation;
                    iTransactionProcessingService.AfterSendTransaction(transactionSendingEventArgs);
                    requestCancel = transactionSendingEventArgs.RequestCancel;
                }
            }
            return requestCancel;
        }

        /// <summary>
        /// Raise an event as the transaction is converted back to an object
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="GUID"></param>
        /// <param name="inputObject"></param>
        /// <param name="transaction"></param>
        /// <param name="outputTransaction"></param>
        /// <param name="outputObject"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        internal bool AfterTransactionConvertedToObject(string Name, string GUID, object inputObject, object transaction, object outputTransaction, object outputObject, Int32 index = 0)
        {
            var requestCancel = false;

            if (_Container != null)
            {
                var iTransactionProcessingService = _Container.Resolve<ITransactionProcessingService>();
                if (iTransactionProcessingService != null)
                {
                    // This stage carries every field: request object, request text, reply text,
                    // reply object and package index.
                    TransactionSendingEventArgs transactionSendingEventArgs = new TransactionSendingEventArgs();
                    transactionSendingEventArgs.InputObject = inputObject;
                    transactionSendingEventArgs.TransactionGUID = GUID;
                    transactionSendingEventArgs.TransactionName = Name;
                    transactionSendingEventArgs.TransactionProvider = _TransactionProvided;
                    transactionSendingEventArgs.Transaction = transaction;
                    transactionSendingEventArgs.OutputTransaction = outputTransaction;
                    transactionSendingEventArgs.OutputObject = outputObject;
                    transactionSendingEventArgs.PackageIndex = index;
                    transactionSendingEventArgs.TransactionType = TransactionType.Validation;
                    iTransactionProcessingService.AfterTransactionConvertedToObject(transactionSendingEventArgs);
                    requestCancel = transactionSendingEventArgs.RequestCancel;
                }
            }
            return requestCancel;
        }

        /// <summary>
        /// Rasie an event to show that the transaction has been sent
        /// </summary>
        /// <param name="transaction"></param>
        internal void TransactionSent(string transaction, TransacationType transactionType = TransacationType.Out)
        {
            // Needs no container and returns nothing; the text is tagged with the provider name,
            // its direction (Out by default) and an empty Server.
            TransactionEventArgs transactionEventArgs = new TransactionEventArgs()
            {
                TransacationSource = _TransactionProvided,
                Transacation = transaction,
                TransacationType = transactionType,
                Server = string.Empty,
            };
            _EventAggregator.GetEvent<TransacationSentReceivedEvent>().Publish(transactionEventArgs);
        }

        #endregion Methods
    }
}

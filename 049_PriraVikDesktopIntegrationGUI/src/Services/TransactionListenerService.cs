/*
 * Forwards transaction-processing hooks to the integration wizard engine. Once authentication
 * completes, it resolves the transaction processing service and attaches seven handlers, one per
 * before/after hook. Each handler calls PublishEvent with the event arguments and a fixed ID
 * string naming its hook. PublishEvent hands them to the engine only when no integration is
 * selected or the selected one is a wizard. The exit notification detaches the handlers.
 */
using Microsoft.Practices.Prism.Events;
using Unity;

using System;
using System.Collections.Generic;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.ScreenService;
using System.Windows;
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.Integration.GUI.ViewModels;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.GUI.Forms;
using Microsoft.Practices.Prism.Commands;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Integration;

namespace PriraVik.Desktop.Integration.GUI.Services
{
    public class TransactionListenerService : ITransactionListenerService
    {
        private IEventAggregator _Eventaggregator;
        private IUnityContainer _Container;
        /// <summary>
        /// Kept so StopListening detaches from the same instance the handlers were attached to.
        /// </summary>
        private ITransactionProcessingService _transactionProcessing;

        public TransactionListenerService(
            IEventAggregator eventaggregator,
            IUnityContainer container
            )
        {
            this._Eventaggregator = eventaggregator;
            this._Container = container;

            
            // Hooking into the processing service waits until authentication and database loading
            // complete; the service is resolved at that point rather than in the constructor.
            _Eventaggregator.GetEvent<PriraVik.Client.Infrastructure.Events.AuthenticationCompletedAndDatabasesLoaded>().Subscribe(StartListening);
            _Eventaggregator.GetEvent<PriraVik.Client.Infrastructure.Events.ExitApplicationNotification>().Subscribe(StopListening);
        }

        private void StartListening(string s1)
        {
            EventSubscription();
        }

        /// <summary>
        /// Handlers are added on each call, and StopListening removes one registration per hook; a
        /// null resolve result leaves nothing attached.
        /// </summary>
        void EventSubscription()
        {
            _transactionProcessing = this._Container.Resolve<ITransactionProcessingService>();

            if (_transactionProcessing != null)
            {

                _transactionProcessing.afterSendFinalTransaction += _transactionProcessing_afterSendFinalTransaction;
                _transactionProcessing.afterSendTransaction += _transactionProcessing_afterSendTransaction;
                _transactionProcessing.afterTransactionConvertedToObject += _transactionProcessing_afterTransactionConvertedToObject;
                _transactionProcessing.afterTranslationOfObjectToTransaction += _transactionProcessing_afterTranslationOfObjectToTransaction;
                _transactionProcessing.beforeSendFinalTransaction += _transactionProcessing_beforeSendFinalTransaction;
                _transactionProcessing.beforeSendTransaction += _transactionProcessing_beforeSendTransaction;
                _transactionProcessing.beforeTranslationOfObjectToTransaction += _transactionProcessing_beforeTranslationOfObjectToTransaction;
            }
        }

        /// <summary>
        /// The engine receives this string both as the id argument and under "EventID", so changing
        /// it changes what the engine sees.
        /// </summary>
        private void _transactionProcessing_beforeTranslationOfObjectToTransaction(PriraVik.Client.Infrastructure.Services.TransactionSendingEventArgs e)
        {
            PublishEvent("_transactionProcessing_beforeTranslationOfObjectToTransaction_20170721_nz", e);
        }

        private void _transactionProcessing_beforeSendTransaction(PriraVik.Client.Infrastructure.Services.TransactionSendingEventArgs e)
        {
            PublishEvent("_transactionProcessing_beforeSendTransaction_20170721_nz", e);
        }

        /// <summary>
        /// The final-send hooks carry TransactionStringEventArgs while the others carry
        /// TransactionSendingEventArgs; PublishEvent takes Object, so both kinds pass through the
        /// same path.
        /// </summary>
        private void _transactionProcessing_beforeSendFinalTransaction(PriraVik.Client.Infrastructure.Services.TransactionStringEventArgs e)
        {
            PublishEvent("_transactionProcessing_beforeSendFinalTransaction_20170721_nz", e);
        }

        /// <summary>
        /// Resolves the selection and the engine on every call rather than caching them, so the
        /// current selection decides each time. Example: when the selected integration has IsWizard
        /// false, _Engine stays null and the event is dropped.
        /// </summary>
        void PublishEvent(string id, Object o)
        {
            var integrationSelection = _Container.Resolve<ISelectedIntegration>();
            IIntegrationWizardEngine _Engine = null;

            if (integrationSelection == null || integrationSelection.IsWizard)
            {
                _Engine = _Container.Resolve<IIntegrationWizardEngine>();
            }

            if (_Engine != null)
            {
                // The payload carries the event arguments under "Object" and the hook ID under
                // "EventID", repeating the id argument.
                Dictionary<string, Object> d = new Dictionary<string, object>();
                d.Add("Object", o);
                d.Add("EventID", id);
                _Engine.ProcessEvent(id, d);
            }
            
        }
        private void _transactionProcessing_afterSendFinalTransaction(PriraVik.Client.Infrastructure.Services.TransactionStringEventArgs e)
        {
            PublishEvent("_transactionProcessing_afterSendFinalTransaction_20170721_nz", e);
        }

        private void _transactionProcessing_afterTranslationOfObjectToTransaction(PriraVik.Client.Infrastructure.Services.TransactionSendingEventArgs e)
        {
            PublishEvent("_transactionProcessing_afterTranslationOfObjectToTransaction_20170721_nz", e);
        }

        private void _transactionProcessing_afterTransactionConvertedToObject(PriraVik.Client.Infrastructure.Services.TransactionSendingEventArgs e)
        {
            PublishEvent("_transactionProcessing_afterTransactionConvertedToObject_20170721_nz", e);
        }

        private void _transactionProcessing_afterSendTransaction(PriraVik.Client.Infrastructure.Services.TransactionSendingEventArgs e)
        {
            PublishEvent("_transactionProcessing_afterSendTransaction_20170721_nz", e);
        }

        /// <summary>
        /// Does nothing if EventSubscription never ran or its resolve returned null.
        /// </summary>
        private void StopListening(string s)
        {
            

            if (_transactionProcessing != null && _transactionProcessing != null)
            {
                _transactionProcessing.afterSendFinalTransaction -= _transactionProcessing_afterSendFinalTransaction;
                _transactionProcessing.afterSendTransaction -= _transactionProcessing_afterSendTransaction;
                _transactionProcessing.afterTransactionConvertedToObject -= _transactionProcessing_afterTransactionConvertedToObject;
                _transactionProcessing.afterTranslationOfObjectToTransaction -= _transactionProcessing_afterTranslationOfObjectToTransaction;
                _transactionProcessing.beforeSendFinalTransaction -= _transactionProcessing_beforeSendFinalTransaction;
                _transactionProcessing.beforeSendTransaction -= _transactionProcessing_beforeSendTransaction;
                _transactionProcessing.beforeTranslationOfObjectToTransaction -= _transactionProcessing_beforeTranslationOfObjectToTransaction;
               
            }

        }



    }
}

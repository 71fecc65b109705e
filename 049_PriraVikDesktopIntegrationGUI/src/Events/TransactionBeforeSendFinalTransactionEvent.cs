/*
 * Describes the before-send-final transaction event with constant group, icon path, description,
 * listening identifier, settings type and acting-object type. EventFired disregards Values. It
 * returns true only for a persisted object whose exact type is
 * TransactionBeforeSendTransactionEventSettings, the class declared at the end of the file.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.Models;

using Microsoft.Practices.Prism.Events;
using Unity;

using System;
using System.Collections.Generic;

namespace PriraVik.Desktop.Integration.GUI.Events
{
    public class TransactionBeforeSendFinalTransactionEvent : IEvent
    {
        /// <summary>
        /// Stored at construction. The members shown here produce their results without them.
        /// </summary>
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        public TransactionBeforeSendFinalTransactionEvent(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        public string Group
        {
            get { return "Transaction"; }
        }

        public string SubGroup
        {
            get { return ""; }
        }

        public string ImagePackPath
        {
            get { return "/PriraVik.Desktop.Integration.GUI;component/Views/Images/Transedit.png"; }
        }

        /// <summary>
        /// Null editor type, matching ControlForEditingRequired returning false.
        /// </summary>
        public Type ControlForEditing
        {
            get { return null; }
        }

        public bool ControlForEditingRequired
        {
            get { return false; }
        }
        public string Description
        {
            get { return "Transaction: Before Send Final Transaction"; }
        }
        /// <summary>
        /// Points at TransactionBeforeSendTransactionEventSettings, so persisted settings must be
        /// of that exact class for EventFired to match.
        /// </summary>
        public Type SettingType
        {
            get { return typeof(PriraVik.Desktop.Integration.GUI.Events.TransactionBeforeSendTransactionEventSettings); }
        }
        public string ListeningID
        {
            get { return @"_transactionProcessing_beforeSendFinalTransaction_20170721_nz"; }
        }
        /// <summary>
        /// Null returns false, and exact type equality with SettingType returns true. Any other
        /// type, a subclass included, returns false. Values is not examined.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            if (persistedSettings == null)
                return false;

            if (persistedSettings.GetType() == SettingType)
                return true;

            return false;
        }
        /// <summary>
        /// TransactionStringEventArgs, as in the after-send-final event.
        /// </summary>
        public Type ActingObjectType
        {
            get { return typeof(TransactionStringEventArgs); }
        }
    }
    /// <summary>
    /// Serializable settings class without fields. Its type is the whole test.
    /// </summary>
    [Serializable()]
    public class TransactionBeforeSendTransactionEventSettings
    {
        public TransactionBeforeSendTransactionEventSettings() { }
    }
}

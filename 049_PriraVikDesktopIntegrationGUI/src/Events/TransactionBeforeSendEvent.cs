/*
 * Describes the before-send transaction event with fixed values for group, icon path, description,
 * listening identifier, settings type and acting-object type. EventFired looks only at the
 * persisted settings. It returns true when that object is exactly a
 * TransactionBeforeSendEventSettings and false otherwise, without reading the raised Values.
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
    public class TransactionBeforeSendEvent : IEvent
    {
        /// <summary>
        /// Captured by the constructor. No member shown here reads them to produce its result.
        /// </summary>
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        public TransactionBeforeSendEvent(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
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
        /// No editor type, consistent with ControlForEditingRequired returning false.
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
            get { return "Transaction: Before Send Transaction"; }
        }
        public Type SettingType
        {
            get { return typeof(PriraVik.Desktop.Integration.GUI.Events.TransactionBeforeSendEventSettings); }
        }
        public string ListeningID
        {
            get { return @"_transactionProcessing_beforeSendTransaction_20170721_nz"; }
        }
        /// <summary>
        /// Returns false for null, true for an object whose exact type is SettingType, and false
        /// for any other type, including subclasses. Values is ignored.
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
        /// TransactionSendingEventArgs, the same type the after-send and translation events use.
        /// </summary>
        public Type ActingObjectType
        {
            get { return typeof(TransactionSendingEventArgs); }
        }
    }
    /// <summary>
    /// Empty serializable settings class. Matching depends on its type alone.
    /// </summary>
    [Serializable()]
    public class TransactionBeforeSendEventSettings
    {
        public TransactionBeforeSendEventSettings() { }
    }
}

/*
 * Describes the after-send-final transaction event. Its fixed properties give its group, icon
 * path, description, listening identifier, settings type and acting-object type. EventFired
 * ignores Values and matches purely on the settings type, so any persisted
 * TransactionAfterSendFinalEventSettings instance counts as fired.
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
    public class TransactionAfterSendFinalEvent : IEvent
    {
        /// <summary>
        /// Kept from construction. EventFired and the properties here produce their results without
        /// them.
        /// </summary>
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        public TransactionAfterSendFinalEvent(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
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
        /// Null here, together with ControlForEditingRequired returning false, means this event
        /// names no editor type.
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
            get { return "Transaction: After Send Final Transaction"; }
        }
        public Type SettingType
        {
            get { return typeof(PriraVik.Desktop.Integration.GUI.Events.TransactionAfterSendFinalEventSettings); }
        }
        public string ListeningID
        {
            get { return @"_transactionProcessing_afterSendFinalTransaction_20170721_nz"; }
        }
        /// <summary>
        /// True only when persistedSettings is exactly of SettingType. Null gives false, an
        /// instance of a subclass gives false, and Values is never read.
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
        /// TransactionStringEventArgs, as in the before-send-final event, whereas the before-send,
        /// after-send and translation events use TransactionSendingEventArgs.
        /// </summary>
        public Type ActingObjectType
        {
            get { return typeof(TransactionStringEventArgs); }
        }
    }
    /// <summary>
    /// Serializable settings class with no fields, so the type check in EventFired is the whole
    /// match.
    /// </summary>
    [Serializable()]
    public class TransactionAfterSendFinalEventSettings
    {
        public TransactionAfterSendFinalEventSettings() { }
    }
}

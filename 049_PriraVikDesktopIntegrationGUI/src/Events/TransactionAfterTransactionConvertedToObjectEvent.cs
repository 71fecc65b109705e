/*
 * Describes the transaction event raised after a transaction is converted to an object. Constant
 * properties supply its group, icon, description, listening identifier and the settings and
 * argument types. EventFired ignores the raised Values and returns true exactly when the persisted
 * settings object is an AfterTransactionConvertedToObjectSettings instance and not a subclass.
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
    public class TransactionAfterTransactionConvertedToObjectEvent : IEvent
    {
        /// <summary>
        /// Assigned once in the constructor. The members of this class compute their results
        /// without reading them.
        /// </summary>
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        public TransactionAfterTransactionConvertedToObjectEvent(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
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
        /// No editing control is named, and ControlForEditingRequired returns false to match.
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
            get { return "Transaction: After Transaction Converted To Object"; }
        }
        public Type SettingType
        {
            get { return typeof(PriraVik.Desktop.Integration.GUI.Events.AfterTransactionConvertedToObjectSettings); }
        }
        public string ListeningID
        {
            get { return @"_transactionProcessing_afterTransactionConvertedToObject_20170721_nz"; }
        }
        /// <summary>
        /// A null persistedSettings returns false first. After that, GetType equality rather than
        /// an is-check decides, so derived settings types are rejected. The Values dictionary is
        /// not read.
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
        /// Same argument type as the before-send and translation events,
        /// TransactionSendingEventArgs.
        /// </summary>
        public Type ActingObjectType
        {
            get { return typeof(TransactionSendingEventArgs); }
        }
    }
    /// <summary>
    /// Marked serializable with an empty constructor and no state. Only its type decides a match.
    /// </summary>
    [Serializable()]
    public class AfterTransactionConvertedToObjectSettings
    {
        public AfterTransactionConvertedToObjectSettings() { }
    }
}

/*
 * Declares the wizard event that precedes batch processing of a shipment, using constant IEvent
 * answers. Unlike most events here, its Group is "Shipping Common"; its SubGroup is "Before". The
 * acting object is a Shipment, and the settings type is the member-less serializable
 * BeforeBatchSetting. The constructor saves four injected services, and EventFired returns true
 * without examining its arguments.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Resources;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Shipping.Integration;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Shipping.Integration.Service;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Common;
using PriraVik.Client.Infrastructure.Controls;
using PriraVik.DataHelper.Interface.Events;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Events
{
    /// <summary>
    /// All IEvent answers are literals or typeof expressions, so the class has no behaviour that
    /// varies between instances.
    /// </summary>
    public class BeforeBatch : IEvent
    {

        #region Private Fields
        
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        #endregion

        #region Constructor
        /// <summary>
        /// Each argument is stored in its field as passed, with no null handling.
        /// </summary>
        public BeforeBatch(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        #endregion
        #region IEvent Members

        /// <summary>
        /// "Shipping Common" places this event in a different group from the "Shipping Advanced"
        /// events; the delete events also use this group.
        /// </summary>
        public string Group
        {
            get { return "Shipping Common"; }
        }

        public string SubGroup
        {
            get { return "Before"; }
        }

        public string ImagePackPath
        {
            get { return "/PriraVik.Desktop.Integration.Wizard.ShippingInteraction;component/Views/Images/Shipping20.png"; }
        }

        /// <summary>
        /// Shipment is also the acting type of BeforeConfirmShipment, so both events report the
        /// same object type.
        /// </summary>
        public Type ActingObjectType
        {
            get { return typeof(PriraVik.BusinessObjects.Shipping.Shipment); }

        }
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
            get { return "Shipping: Before Batch Process Shipment"; }
        }

        /// <summary>
        /// Returns true for every input, because neither Values nor persistedSettings is consulted.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        /// <summary>
        /// The identifier literal is returned unchanged each time.
        /// </summary>
        public string ListeningID
        {
            get { return "Shipping_BEFORE_BATCH_20150313"; }
        }
        /// <summary>
        /// Ties the event to BeforeBatchSetting, which needs no arguments to construct.
        /// </summary>
        public Type SettingType
        {
            get { return typeof(BeforeBatchSetting); }
        }
        #endregion
    }
    /// <summary>
    /// A serializable settings type with no members, so nothing but its type is written when it is
    /// serialized.
    /// </summary>
    [Serializable]
    public class BeforeBatchSetting

    {
        public BeforeBatchSetting() { }
    }
}

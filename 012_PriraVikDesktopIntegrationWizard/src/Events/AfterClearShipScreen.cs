/*
 * Exposes an after-clear-ship-screen hook in the common shipping group to the integration wizard
 * as a set of constant answers: grouping, icon, description, identifier, settings type and acting
 * type. EventFired ignores its inputs and reports true. No member changes state after
 * construction, so a caller may read the properties in any order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Adapters.Logging.Constants;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Helper;
using System.Windows;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Events
{
    public class AfterClearShipScreen : IEvent
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public AfterClearShipScreen(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;
        }

        public string Group
        {
            // "Shipping Common" puts this hook in a different group from the batch, close and
            // confirm hooks, which return "Shipping Advanced".
            get { return "Shipping Common"; }
        }

        public string SubGroup
        {
            get { return "After"; }
        }

        public string ImagePackPath
        {
            get { return "/PriraVik.Desktop.Integration.Wizard.ShippingInteraction;component/Views/Images/Shipping20.png"; }
        }

        public System.Type ControlForEditing
        {
            get { return null; }
        }

        public bool ControlForEditingRequired
        {
            get { return false; }
        }

        /// <summary>
        /// Description of the Event
        /// </summary>
        public string Description
        {
            get { return "Shipping: After Clear Ship Screen"; }
        }

        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        public string ListeningID
        {
            get { return "Shipping_AFTER_CLEAR_SHIP_SCREEN_20150313"; }
        }

        public System.Type SettingType
        {
            get { return typeof(AfterClearScreenSettings); }
        }

        public System.Type ActingObjectType
        {
            // The acting object is declared as a plain string, unlike the shipment hooks, which
            // name a model type.
            get { return typeof(string); }
        }
    }

    /// <summary>
    /// Marked serializable but has no fields, so an instance serializes with no values. Any field
    /// added must itself be serializable for runtime serialization to succeed.
    /// </summary>
    [Serializable]
    public class AfterClearScreenSettings
    {
        /// <summary>
        /// The public parameterless constructor lets an instance be created from the Type that
        /// SettingType returns, for example with Activator.CreateInstance.
        /// </summary>
        public AfterClearScreenSettings()
        { }
    }
}

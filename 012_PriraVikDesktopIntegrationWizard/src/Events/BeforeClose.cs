/*
 * Defines the wizard event raised before a close operation, with every IEvent member returning a
 * constant. It is filed under "Shipping Advanced" / "Before", acts on CloseRequest from
 * BusinessObjects.Shipping, and names the member-less serializable BeforeCloseSetting as its
 * settings type. Four injected services are stored by the constructor, and EventFired returns true
 * for any arguments.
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
    /// Metadata is fixed, so all instances describe the event identically; only the held services
    /// can differ.
    /// </summary>
    public class BeforeClose : IEvent
    {

        #region Private Fields
        
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        #endregion

        #region Constructor
        /// <summary>
        /// Stores each injected service unchanged, accepting null.
        /// </summary>
        public BeforeClose(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        #endregion
        #region IEvent Members

        public string Group
        {
            get { return "Shipping Advanced"; }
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
        /// CloseRequest is the acting type here and appears on no other event in this folder.
        /// </summary>
        public Type ActingObjectType
        {
            get { return typeof(PriraVik.BusinessObjects.Shipping.CloseRequest); }

        }
        /// <summary>
        /// Returns null, and ControlForEditingRequired returns false, so no editing control is
        /// involved.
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
            get { return "Shipping: Before Close"; }
        }

        /// <summary>
        /// Returns true without reading Values or persistedSettings, so the outcome is the same for
        /// null, empty or filled input.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        /// <summary>
        /// A constant identifier, returned exactly as written on each call.
        /// </summary>
        public string ListeningID
        {
            get { return "Shipping_BEFORE_CLOSE_20150313"; }
        }
        /// <summary>
        /// Names BeforeCloseSetting, whose parameterless constructor is its only member.
        /// </summary>
        public Type SettingType
        {
            get { return typeof(BeforeCloseSetting); }
        }
        #endregion
    }
    /// <summary>
    /// With no fields, every instance is equivalent and serializes to just its type.
    /// </summary>
    [Serializable]
    public class BeforeCloseSetting

    {
        public BeforeCloseSetting() { }
    }
}

/*
 * Defines the wizard event raised before a LANNEVEL package edit completes, through constant
 * IEvent members. It belongs to "Shipping Advanced" / "Before", acts on Package from
 * Shipping.Integration, and declares BeforeEditLANNEVELCompleteSetting as its settings type. The
 * constructor stores four injected services, and EventFired returns true for any input.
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
    /// Paired with BeforeEditLANNEVEL: same acting type and grouping, but a separate identifier and
    /// settings class for the completion step.
    /// </summary>
    public class BeforeEditLANNEVELPackageComplete : IEvent
    {

        #region Private Fields
        
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        #endregion

        #region Constructor
        /// <summary>
        /// Assigns the four arguments to their fields unchanged, with no null checks.
        /// </summary>
        public BeforeEditLANNEVELPackageComplete(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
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
        /// Qualified with Shipping.Integration because the imported BusinessObjects.Shipping
        /// namespace also declares a Package, so the short name would not resolve on its own.
        /// </summary>
        public Type ActingObjectType
        {
            get { return typeof(PriraVik.Shipping.Integration.Package); }

        }
        /// <summary>
        /// Null, with ControlForEditingRequired returning false: this event has no editing control.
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
            get { return "Shipping: Before LANNEVEL Edit Package Complete"; }
        }

        /// <summary>
        /// Returns true regardless of Values and persistedSettings, including when either is null.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        /// <summary>
        /// Returned verbatim; callers see this exact identifier text.
        /// </summary>
        public string ListeningID
        {
            get { return "Shipping_BEFORE_EDIT_MPSPACKAGE_COMPLETE_20150313"; }
        }
        /// <summary>
        /// The typeof must stay in step with the settings class declared below if either name
        /// changes.
        /// </summary>
        public Type SettingType
        {
            get { return typeof(BeforeEditLANNEVELCompleteSetting); }
        }
        #endregion
    }
    /// <summary>
    /// The class is named BeforeEditLANNEVELCompleteSetting, without the word Package, and it has no
    /// members.
    /// </summary>
    [Serializable]
    public class BeforeEditLANNEVELCompleteSetting
    {
        /// <summary>
        /// Being [Serializable] with only this constructor, an instance needs no setup and
        /// serializes to nothing but its type.
        /// </summary>
        public BeforeEditLANNEVELCompleteSetting() { }
    }
}

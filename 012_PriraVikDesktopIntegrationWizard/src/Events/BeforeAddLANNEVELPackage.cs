/*
 * Describes one "before" event, adding a LANNEVEL package, to the shipping integration wizard by
 * giving a fixed answer for every IEvent member. Group and SubGroup file it under "Shipping
 * Advanced" and "Before". ActingObjectType names the Package type from the Shipping.Integration
 * namespace, and SettingType links the event to the empty serializable settings class declared
 * after it. The constructor keeps four injected services in private fields, and EventFired returns
 * true without looking at its arguments.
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
    /// Every IEvent member here returns a constant, so any two instances report identical
    /// identifiers, text and types and differ only in the services they hold.
    /// </summary>
    public class BeforeAddLANNEVELPackage : IEvent
    {

        #region Private Fields

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        #endregion

        #region Constructor
        /// <summary>
        /// Assigns each argument to its field as given; nothing checks for null, so a null service
        /// is stored without complaint.
        /// </summary>
        public BeforeAddLANNEVELPackage(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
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
        /// A null editing type, together with ControlForEditingRequired returning false, means this
        /// event neither supplies an editing control nor asks for one.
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
            get { return "Shipping: Before LANNEVEL Add Package"; }
        }
        /// <summary>
        /// Returns true for any input, including a null or empty Values dictionary and a null
        /// persistedSettings, because neither parameter is read.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        /// <summary>
        /// The identifier is returned exactly as written, so changing any character makes callers
        /// see a different identifier.
        /// </summary>
        public string ListeningID
        {
            get { return "Shipping_BEFORE_ADD_MPSPACKAGE_20150313"; }
        }
        public Type SettingType
        {
            get { return typeof(BeforeAddLANNEVELPackageSetting); }
        }

        /// <summary>
        /// The name is fully qualified because the file imports both Shipping.Integration and
        /// BusinessObjects.Shipping, and both declare a Package type (BeforeAddPackageToShipment
        /// uses the other one), so a bare Package would be ambiguous and would not compile.
        /// </summary>
        public Type ActingObjectType
        {
            get { return typeof(PriraVik.Shipping.Integration.Package); }

        }

        #endregion
    }
    /// <summary>
    /// Has no fields, so a serialized instance records only its type. Nothing needs to be filled in
    /// after the parameterless constructor runs.
    /// </summary>
    [Serializable]
    public class BeforeAddLANNEVELPackageSetting
    {
        public BeforeAddLANNEVELPackageSetting() { }
    }
}

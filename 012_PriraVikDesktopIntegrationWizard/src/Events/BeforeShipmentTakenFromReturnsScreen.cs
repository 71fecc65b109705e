/*
 * Describes the point before a return shipment is taken from the screen, as a wizard IEvent in the
 * Shipping Common group and Before subgroup. It mirrors BeforeShipmentTakenFromScreen and differs
 * only in identifier, description and settings class. All properties return literals, and
 * EventFired approves every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.IntegrationWizard;


namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Events
{
    /// <summary>
    /// This is the Event that raised before return shipment is taken from screen
    /// </summary>
    public class BeforeShipmentTakenFromReturnsScreen : IEvent
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Stores the supplied services in fields, unchecked.
        /// </summary>
        public BeforeShipmentTakenFromReturnsScreen(IEventAggregator eventaggregator, IUnityContainer container
                                    , ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

        }
        /// <summary>
        /// The Shipping Common group, shared with the non-returns variant and the
        /// add-package-to-shipment event.
        /// </summary>
        public string Group
        { get { return "Shipping Common"; } }

        public string SubGroup
        { get { return "Before"; } }

        public string ImagePackPath
        { get { return @"/PriraVik.Desktop.Integration.Wizard.ShippingInteraction;component/Views/Images/Shipping20.png"; } }

        /// <summary>
        /// A null control type, with ControlForEditingRequired returning false.
        /// </summary>
        public Type ControlForEditing
        { get { return null; } }

        public bool ControlForEditingRequired
        { get { return false; } }

        public string Description
        { get { return "Shipping: Before Return Shipment Taken From Screen"; } }

        /// <summary>
        /// Returns true for any argument values, so the result never varies.
        /// </summary>
        public bool EventFired(Dictionary<string, Object> Values, Object persistedSettings)
        {
            return true;
        }

        /// <summary>
        /// The same identifier as the non-returns variant plus a _returns suffix, with no numeric
        /// suffix.
        /// </summary>
        public string ListeningID
        { get { return "before_shipment_taken_from_screen_returns"; } }

        /// <summary>
        /// The typeof must name the class declared below exactly as written,
        /// BeforeShipmentTakenRetutnrSettings.
        /// </summary>
        public Type SettingType
        { get { return typeof(BeforeShipmentTakenRetutnrSettings); } }

        /// <summary>
        /// The acting object is Shipment, the same type the non-returns variant reports.
        /// </summary>
        public Type ActingObjectType
        { get { return typeof(PriraVik.BusinessObjects.Shipping.Shipment); } }

    }

    /// <summary>
    /// Empty serializable settings.
    /// </summary>
    [Serializable]
    public class BeforeShipmentTakenRetutnrSettings
    {
        //No Settings required
    }



}

/*
 * Describes the point before a shipment is taken from the screen as an IEvent for the wizard. It
 * is placed under Shipping Common and Before, with Shipment as the acting object. Besides copying
 * four services in its constructor, each member returns a constant.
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
    /// This is the Event that raised before shipment is taken from screen
    /// </summary>
    public class BeforeShipmentTakenFromScreen : IEvent
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Assigns each injected service to its field.
        /// </summary>
        public BeforeShipmentTakenFromScreen(IEventAggregator eventaggregator, IUnityContainer container
                                    , ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

        }
        public string Group
        { get { return "Shipping Common"; } }

        /// <summary>
        /// The Before subgroup.
        /// </summary>
        public string SubGroup
        { get { return "Before"; } }

        public string ImagePackPath
        { get { return @"/PriraVik.Desktop.Integration.Wizard.ShippingInteraction;component/Views/Images/Shipping20.png"; } }

        /// <summary>
        /// Returns no editor control.
        /// </summary>
        public Type ControlForEditing
        { get { return null; } }

        public bool ControlForEditingRequired
        { get { return false; } }

        public string Description
        { get { return "Shipping: Before Shipment Taken From Screen"; } }

        public bool EventFired(Dictionary<string, Object> Values, Object persistedSettings)
        {
            // Returns true for every input without reading either parameter; the extra trailing
            // semicolon is an empty statement with no effect.
            return true; ;
        }

        /// <summary>
        /// A lowercase identifier without a numeric suffix; the returns variant appends _returns to
        /// it.
        /// </summary>
        public string ListeningID
        { get { return "before_shipment_taken_from_screen"; } }

        /// <summary>
        /// Points to the empty settings class at the bottom of this file.
        /// </summary>
        public Type SettingType
        { get { return typeof(BeforeShipmentTakenSettings); } }

        /// <summary>
        /// Shipment is the acting object type.
        /// </summary>
        public Type ActingObjectType
        { get { return typeof(PriraVik.BusinessObjects.Shipping.Shipment); } }

    }

    /// <summary>
    /// Serializable, with no fields to persist.
    /// </summary>
    [Serializable]
    public class BeforeShipmentTakenSettings
    {
        //No Settings required
    }



}

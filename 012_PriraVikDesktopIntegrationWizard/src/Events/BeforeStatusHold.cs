/*
 * Declares the before-edit-status point for hold shipments as a constant IEvent in the Shipping
 * Hold File group. Like BeforeProcessFromHold, it reports HoldFileShipment as the acting object.
 * The constructor records four services, and EventFired returns true without looking at its
 * arguments.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.IntegrationWizard;


namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Events
{
    /// <summary>
    /// This is the Event that raised before the status of a hold shipment is edited
    /// </summary>
    public class BeforeStatusHold : IEvent
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Keeps the injected services as passed.
        /// </summary>
        public BeforeStatusHold(IEventAggregator eventaggregator, IUnityContainer container
                                    , ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

        }
        /// <summary>
        /// The Hold File group, the same as the send-to-hold and process-from-hold events.
        /// </summary>
        public string Group
        { get { return "Shipping Hold File"; } }

        public string SubGroup
        { get { return "Before"; } }

        public string ImagePackPath
        { get { return @"/PriraVik.Desktop.Integration.Wizard.ShippingInteraction;component/Views/Images/Shipping20.png"; } }

        /// <summary>
        /// No editing control type, consistent with ControlForEditingRequired returning false.
        /// </summary>
        public Type ControlForEditing
        { get { return null; } }

        public bool ControlForEditingRequired
        { get { return false; } }

        /// <summary>
        /// The description mentions only status, while the identifier also mentions a comment.
        /// </summary>
        public string Description
        { get { return "Shipping: Before Hold Shipment Edit Status"; } }

        /// <summary>
        /// Unconditionally true for all input.
        /// </summary>
        public bool EventFired(Dictionary<string, Object> Values, Object persistedSettings)
        {
            return true;
        }

        /// <summary>
        /// The identifier ends in edit_status_comment and has no numeric suffix.
        /// </summary>
        public string ListeningID
        { get { return "before_hold_file_edit_status_comment"; } }

        public Type SettingType
        { get { return typeof(BeforeStatusHoldSettings); } }

        /// <summary>
        /// HoldFileShipment is the acting object.
        /// </summary>
        public Type ActingObjectType
        { get { return typeof(PriraVik.BusinessObjects.Shipping.HoldFileShipment); } }
    }

    /// <summary>
    /// Empty serializable settings.
    /// </summary>
    [Serializable]
    public class BeforeStatusHoldSettings
    {
        //No Settings Required
    }
}

/*
 * Registers the after-add-package-to-shipment point with the wizard as a constant IEvent
 * description: Shipping Common group, After subgroup, no editor and an empty settings class. Apart
 * from the constructor, which keeps the four supplied services, each member returns a fixed value.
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
    public class AfterAddPackageToShipment : IEvent
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public AfterAddPackageToShipment(IEventAggregator eventaggregator, IUnityContainer container
                                    , ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

        }
        /// <summary>
        /// Shipping Common, unlike the Shipping Advanced group used by the LANNEVEL and address
        /// book events in this folder.
        /// </summary>
        public string Group
        { get { return "Shipping Common"; } }

        public string SubGroup
        { get { return "After"; } }

        public string ImagePackPath
        { get { return @"/PriraVik.Desktop.Integration.Wizard.ShippingInteraction;component/Views/Images/Shipping20.png"; } }

        public Type ControlForEditing
        { get { return null; } }

        public bool ControlForEditingRequired
        { get { return false; } }

        public string Description
        { get { return "Shipping: After Add Package To Shipment"; } }

        /// <summary>
        /// Always returns true. The value map and persisted settings are not read, so persisted
        /// settings cannot change the result.
        /// </summary>
        public bool EventFired(Dictionary<string, Object> Values, Object persistedSettings)
        {
            return true;
        }

        public string ListeningID
        { get { return "Shipping_AFTER_ADD_PACKAGETO_SHIPMENT_20150313"; } }

        public Type SettingType
        { get { return typeof(AfterAddPackageToShipmentSetting); } }

        /// <summary>
        /// Unlike the other events here, the acting object is a type from the Models namespace
        /// rather than a business object.
        /// </summary>
        public Type ActingObjectType
        { get { return typeof(Models.AfterAddPackageToShipmentModel); } }
    }

    /// <summary>
    /// Empty serializable settings type returned by SettingType.
    /// </summary>
    [Serializable]
    public class AfterAddPackageToShipmentSetting 
    {
        //No Settings Required
     }
}

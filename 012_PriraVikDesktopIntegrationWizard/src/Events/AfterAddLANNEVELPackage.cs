/*
 * Describes one selectable wizard event by implementing IEvent with fixed values: group, subgroup,
 * icon path, description, identifier, settings type and acting object type. The constructor stores
 * the four services it is given. Every other member returns a constant, so results do not depend
 * on call order or on those services.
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
    /// This is the Event that raised after LANNEVEL package is added
    /// </summary>
    public class AfterAddLANNEVELPackage : IEvent
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Assigns each argument to its field as given, with no null checks, so a null service is
        /// stored without error.
        /// </summary>
        public AfterAddLANNEVELPackage(IEventAggregator eventaggregator, IUnityContainer container
                                    , ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

        }
        /// <summary>
        /// Same group as BeforeDeleteLANNEVELPackage but in the After subgroup.
        /// </summary>
        public string Group
        { get { return "Shipping Advanced"; } }

        /// <summary>
        /// Together with Group, this places the event in the After subgroup.
        /// </summary>
        public string SubGroup
        { get { return "After"; } }

        public string ImagePackPath
        { get { return @"/PriraVik.Desktop.Integration.Wizard.ShippingInteraction;component/Views/Images/Shipping20.png"; } }

        /// <summary>
        /// Returns no editor type, which matches ControlForEditingRequired being false and the
        /// settings class having no fields.
        /// </summary>
        public Type ControlForEditing
        { get { return null; } }

        public bool ControlForEditingRequired
        { get { return false; } }

        public string Description
        { get { return "Shipping: After LANNEVEL Add Package"; } }

        /// <summary>
        /// Reports success for every input. Neither Values nor persistedSettings is read, so null
        /// or empty arguments also yield true.
        /// </summary>
        public bool EventFired(Dictionary<string, Object> Values, Object persistedSettings)
        {
            return true;
        }

        /// <summary>
        /// The identifier spells MPSPACKAGE rather than LANNEVEL, and the same string is returned
        /// on every call.
        /// </summary>
        public string ListeningID
        { get { return "Shipping_AFTER_ADD_MPSPACKAGE_20150313"; } }

        public Type SettingType
        { get { return typeof(AfterAddLANNEVELPackageSetting); } }

        /// <summary>
        /// Names the Package type from the Shipping.Integration namespace as the acting object.
        /// </summary>
        public Type ActingObjectType
        { get { return typeof(PriraVik.Shipping.Integration.Package); } }
    }

    /// <summary>
    /// Marked serializable but holding no fields, so a serialized instance carries no setting
    /// values.
    /// </summary>
    [Serializable]
    public class AfterAddLANNEVELPackageSetting 
    {
        //No Setings Required
    }
}

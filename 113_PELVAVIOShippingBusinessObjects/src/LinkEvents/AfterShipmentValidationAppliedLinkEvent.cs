/*
 * Implements IEvent for the validation-applied event with fixed answers: the
 * PELVAVIO_AFTER_VALIDATION_APPLIED literal, description and after-subgroup text from Resources,
 * string as acting object type, and AfterShipmentValidationAppliedLinkEventSetting as settings
 * type. The injected services are held in fields, and EventFired reports true regardless of input.
 */
using System;
using System.Collections.Generic;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using System.Windows.Controls;
using PriraVik.Languages.Resources;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;

namespace PELVAVIO.Shipping.BusinessObjects.LinkEvents
{
    public class AfterShipmentValidationAppliedLinkEvent : IEvent
    {
        #region IEvent Members

        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        public string ListeningID
        {
            // A literal identifier, not a resource lookup, so it stays constant regardless of
            // resource text.
            get { return "PELVAVIO_AFTER_VALIDATION_APPLIED"; }
        }

        public string Description
        {
            get { return Resources.Link_Event_AFTER_VALIDATION_APPLIED; }
        }

        public Type ActingObjectType
        {
            get { return typeof(string); }
        }

        public string Group
        {
            get
            { return Resources.Link_Event_Group; }
        }

        public string SubGroup
        {
            get { return Resources.Link_After_Group; }
        }

        public string ImagePackPath
        {
            get { return ""; }
        }
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            // Neither parameter is consulted, so the result is true for null, empty or filled
            // arguments alike.
            return true;
        }

        public Type SettingType
        {
            get { return typeof(AfterShipmentValidationAppliedLinkEventSetting); }
        }

        public Type ControlForEditing
        {
            get { return null; }
        }

        public bool ControlForEditingRequired
        {
            get
            {
                // ControlForEditing returns null, so this is false; the two getters must change
                // together.
                return ControlForEditing != null;
            }
        }

        /// <summary>
        /// No argument validation: each service is assigned as passed, null included.
        /// </summary>
        public AfterShipmentValidationAppliedLinkEvent(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }
        #endregion
    }

    /// <summary>
    /// Named by SettingType; being empty, a serialized instance records nothing.
    /// </summary>
    [Serializable]
    public class AfterShipmentValidationAppliedLinkEventSetting
    {

    }

}

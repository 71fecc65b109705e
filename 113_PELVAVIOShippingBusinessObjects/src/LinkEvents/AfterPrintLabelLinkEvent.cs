/*
 * Declares a link event with a fixed listening ID, resource texts for description, group and
 * sub-group, and an empty image path. The memberless serializable class declared alongside it is
 * its settings type. EventFired accepts any input and returns true, and no editing control is
 * supplied. Four services passed to the constructor are stored in private fields.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Languages.Resources;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;

namespace PELVAVIO.Shipping.BusinessObjects.LinkEvents
{
    /// <summary>
    /// Empty settings class; a serialized instance stores nothing. It is the type that SettingType
    /// returns.
    /// </summary>
    [Serializable]
    public class AfterPrintLabelLinkEventSetting
    {

        /// <summary>
        /// Creates an object of type <see cref="AfterPrintLabelLinkEventSetting"/>.
        /// </summary>
        public AfterPrintLabelLinkEventSetting() { }


    }

    public class AfterPrintLabelLinkEvent : IEvent
    {
        private IEventAggregator _EventAggregator = null;
        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry = null;

        /// <summary>
        /// The literal is returned the same way each time.
        /// </summary>
        public string ListeningID { get { return "PELVAVIO_AFTER_PRINT_LABEL"; } }
        public string Description { get { return Resources.Link_Event_AFTER_PRINT_LABEL; } }
        public Type ActingObjectType { get { return typeof(System.String); } }
        public string Group { get { return Resources.Link_Event_Group; } }
        public string SubGroup { get { return Resources.Link_After_Group; } }
        public string ImagePackPath { get { return ""; } }

      


        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            // Both parameters go unread, so null or empty arguments still produce true.
            return true;
            
        }

       
        public Type SettingType { get { return typeof(AfterPrintLabelLinkEventSetting); } }
        public Type ControlForEditing { get { return null; } }
        /// <summary>
        /// False, since ControlForEditing is null.
        /// </summary>
        public bool ControlForEditingRequired { get { return ControlForEditing != null; } }

        public AfterPrintLabelLinkEvent(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }
    }
}

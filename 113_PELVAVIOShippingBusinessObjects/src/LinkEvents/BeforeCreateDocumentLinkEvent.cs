/*
 * Implements IEvent for the create-document event with constant getters: the
 * PELVAVIO_BEFORE_CREATE_DOCUMENT literal, Resources description and group, string as acting
 * object type, and BeforeCreateDocumentLinkEventSetting as settings type. Unlike the other
 * Before... classes in this folder, its SubGroup reads the after-subgroup resource.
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
    public class BeforeCreateDocumentLinkEvent : IEvent
    {
        #region IEvent Members

        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        public string ListeningID
        {
            // Literal identifier, constant across gets and independent of Resources.
            get { return "PELVAVIO_BEFORE_CREATE_DOCUMENT"; }
        }

        public string Description
        {
            get { return Resources.Link_Event_BEFORE_CREATE_DOCUMENT; }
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
            // Reads Link_After_Group, the resource the After... classes use; the other Before...
            // classes read Link_Before_Group.
            get { return Resources.Link_After_Group; }
        }

        public string ImagePackPath
        {
            get { return ""; }
        }
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            // Both parameters are ignored, so every call returns true.
            return true;
        }

        public Type SettingType
        {
            get { return typeof(BeforeCreateDocumentLinkEventSetting); }
        }

        public Type ControlForEditing
        {
            get { return null; }
        }

        public bool ControlForEditingRequired
        {
            get
            {
                // False, because ControlForEditing is null; it is derived from that getter.
                return ControlForEditing != null;
            }
        }

        /// <summary>
        /// Services are stored unchecked, so null arguments are kept.
        /// </summary>
        public BeforeCreateDocumentLinkEvent(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }
        #endregion
    }

    /// <summary>
    /// SettingType returns this empty Serializable class, which carries no data.
    /// </summary>
    [Serializable]
    public class BeforeCreateDocumentLinkEventSetting
    {

    }

}

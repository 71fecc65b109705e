/*
 * Implements IEvent for the batch-process-item event under the before-subgroup, and is one of two
 * classes in this folder whose acting object type is not string: it reports Shipment. The
 * identifier is a literal, description and group come from Resources, and
 * BeforeBatchProcessItemLinkEventSetting is the settings type.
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
    public class BeforeBatchProcessItemLinkEvent : IEvent
    {
        #region IEvent Members

        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        public string ListeningID
        {
            get { return "PELVAVIO_BEFORE_BATCH_PROCESS_ITEM"; }
        }

        public string Description
        {
            get { return Resources.Link_Event_BEFORE_BATCH_PROCESS_ITEM; }
        }

        public Type ActingObjectType
        {
            // Reports Shipment where most classes in this folder report string; only the type is
            // returned, and no instance is made.
            get { return typeof(Shipment); }
        }

        public string Group
        {
            get
            { return Resources.Link_Event_Group; }
        }

        public string SubGroup
        {
            // Uses the before-subgroup resource like the other Before... classes, except
            // BeforeCreateDocumentLinkEvent.
            get { return Resources.Link_Before_Group; }
        }

        public string ImagePackPath
        {
            get { return ""; }
        }
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            // Values and persistedSettings are never read; every call returns true.
            return true;
        }

        public Type SettingType
        {
            get { return typeof(BeforeBatchProcessItemLinkEventSetting); }
        }

        public Type ControlForEditing
        {
            get { return null; }
        }

        public bool ControlForEditingRequired
        {
            get
            {
                // False, since ControlForEditing returns null.
                return ControlForEditing != null;
            }
        }

        public BeforeBatchProcessItemLinkEvent(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }
        #endregion
    }

    /// <summary>
    /// SettingType names this empty Serializable class, so the persisted settings hold no values.
    /// </summary>
    [Serializable]
    public class BeforeBatchProcessItemLinkEventSetting
    {

    }

}

/*
 * Implements IEvent for the template-save event with constant answers: the
 * PELVAVIO_AFTER_SAVE_TEMPLATE identifier, Resources text for description, group and
 * after-subgroup, string as acting type, and AfterSaveTemplatesLinkEventSetting as settings type.
 * The constructor only keeps its four injected services.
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
    public class AfterSaveTemplatesLinkEvent : IEvent
    {
        #region IEvent Members

        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        public string ListeningID
        {
            // Fixed literal, returned unchanged on every get; only Description, Group and SubGroup
            // depend on Resources.
            get { return "PELVAVIO_AFTER_SAVE_TEMPLATE"; }
        }

        public string Description
        {
            get { return Resources.Link_Event_AFTER_SAVE_TEMPLATE; }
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
            // Returns true without looking at Values or persistedSettings, so it accepts every
            // call, including one with null arguments.
            return true;
        }

        public Type SettingType
        {
            get { return typeof(AfterSaveTemplatesLinkEventSetting); }
        }

        public Type ControlForEditing
        {
            get { return null; }
        }

        public bool ControlForEditingRequired
        {
            get
            {
                // Evaluates to false because ControlForEditing is null; the two must stay
                // consistent since this getter derives from that one.
                return ControlForEditing != null;
            }
        }

        /// <summary>
        /// Arguments are stored as given with no null check, so a null service is kept as null.
        /// </summary>
        public AfterSaveTemplatesLinkEvent(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }
        #endregion
    }

    /// <summary>
    /// Empty Serializable class named by SettingType; it carries no data to persist.
    /// </summary>
    [Serializable]
    public class AfterSaveTemplatesLinkEventSetting
    {

    }

}

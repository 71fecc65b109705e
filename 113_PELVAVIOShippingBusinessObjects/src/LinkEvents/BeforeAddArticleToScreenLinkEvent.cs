/*
 * Implements IEvent for the add-article-to-screen event with constant getters, filed under the
 * before-subgroup via Resources.Link_Before_Group. It returns the
 * PELVAVIO_BEFORE_ADD_ARTCILE_SCREEN literal, string as acting object type, and
 * BeforeAddArticleToScreenLinkEventSetting as settings type. The constructor keeps its four
 * injected services, and EventFired reports true for any input.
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
    public class BeforeAddArticleToScreenLinkEvent : IEvent
    {
        #region IEvent Members

        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        public string ListeningID
        {
            // Returned verbatim as a literal, so its exact spelling is what this getter reports,
            // independent of the Description resource key.
            get { return "PELVAVIO_BEFORE_ADD_ARTCILE_SCREEN"; }
        }

        public string Description
        {
            get { return Resources.Link_Event_BEFORE_ADD_ARTICLE_SCREEN; }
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
            // Uses the before-subgroup resource, unlike the After... classes here, which read
            // Link_After_Group.
            get { return Resources.Link_Before_Group; }
        }

        public string ImagePackPath
        {
            get { return ""; }
        }
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            // Neither parameter is read; every call yields true.
            return true;
        }

        public Type SettingType
        {
            get { return typeof(BeforeAddArticleToScreenLinkEventSetting); }
        }

        public Type ControlForEditing
        {
            get { return null; }
        }

        public bool ControlForEditingRequired
        {
            get
            {
                // ControlForEditing is null, so this is false.
                return ControlForEditing != null;
            }
        }

        public BeforeAddArticleToScreenLinkEvent(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }
        #endregion
    }

    /// <summary>
    /// Empty Serializable settings type named by SettingType; it holds no data.
    /// </summary>
    [Serializable]
    public class BeforeAddArticleToScreenLinkEventSetting
    {

    }

}

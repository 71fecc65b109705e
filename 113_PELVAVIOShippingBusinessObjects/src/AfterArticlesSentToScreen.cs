/*
 * Describes an event that can be listened for under a fixed identifier. Its description, group and
 * subgroup text come from resources, its acting-object type is string, and its settings type is an
 * empty serializable class. The constructor stores four injected services. EventFired accepts any
 * values and settings and reports true, and no editing control is supplied, so no editor is
 * required.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Languages.Resources;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;


namespace PELVAVIO.Shipping.BusinessObjects
{

    public class AfterArticlesSentToScreen : IEvent
    {
        #region Properties

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public string ListeningID => "PELVAVIO_AFTER_ARTICLES_SENT_TO_SCREEN";
        public string Description => Resources.Link_AFTER_Articles_SENT_TO_SCREEN;
        public Type ActingObjectType => typeof(string);
        public string Group => Resources.Link_Event_Group;
        public string SubGroup => Resources.Link_After_Group;
        public string ImagePackPath => "";
        /// <summary>
        /// Ignores both the values dictionary and the persisted settings; every call returns true.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        public Type SettingType
        {
            get
            {
                return typeof(AfterArticlesSentToScreenLinkEventSetting);
            }
        }

        public Type ControlForEditing
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Derived from ControlForEditing, which is always null here, so this is always false.
        /// </summary>
        public bool ControlForEditingRequired
        {
            get
            {
                return ControlForEditing != null;
            }
        }

        #endregion
        #region Constructors

        public AfterArticlesSentToScreen(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;
        }
        #endregion

    }

    /// <summary>
    /// Has no members; it only gives SettingType a serializable type to point at.
    /// </summary>
    [Serializable()]
    public class AfterArticlesSentToScreenLinkEventSetting
    {
    }

}

/*
 * Describes an "Integration" group event in the "After" subgroup, labelled "Import Lookup Error",
 * whose settings type is the empty LookupErrorSettings class. The constructor stores the four
 * services it receives, and the descriptive properties all return constants. EventFired ignores
 * the values dictionary and triggers only when the persisted settings object is exactly of the
 * declared settings type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;


namespace PriraVik.Desktop.Integration.GUI.Events
{
    public class IntegrationImportErrorEvent : IEvent
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public IntegrationImportErrorEvent(IEventAggregator eventaggregator,
            IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        public string Group
        {
            get { return "Integration"; }
        }

        public string SubGroup
        {
            get { return "After"; }
        }

        public string ImagePackPath
        {
            get { return @"/PriraVik.Desktop.Integration.GUI;component/Views/Images/ObjectSet20.png"; }
        }

        /// <summary>
        /// A null type, together with ControlForEditingRequired returning false, means this event
        /// has nothing to configure in a view.
        /// </summary>
        public Type ControlForEditing
        {
            get
            {
                return null;
            }
        }

        public bool ControlForEditingRequired
        {
            get { return false; }
        }

        public string Description
        {
            get { return "Import Lookup Error"; }
        }

        public Type SettingType
        {
            get { return typeof(LookupErrorSettings); }
        }

        public string ListeningID
        {
            get { return "AfterIntgLkpFail_20150612_0123"; }
        }

        /// <summary>
        /// A null check comes first because GetType on null would throw. The comparison is against
        /// the exact runtime type, so a LookupErrorMessageSettings instance, or a subclass
        /// instance, returns false here.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            if (persistedSettings == null) { return false; }
            if(persistedSettings.GetType() == SettingType)
            {
                return true;
            }
            return false;
        }

        public Type ActingObjectType
        {
            get { return typeof(string); }
        }
    }

    /// <summary>
    /// This class has no fields, so EventFired can only match on its type.
    /// </summary>
    [Serializable]
    public class LookupErrorSettings
    {
        public LookupErrorSettings()
        {
        }
    }
}

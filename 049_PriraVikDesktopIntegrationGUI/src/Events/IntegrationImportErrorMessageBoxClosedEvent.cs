/*
 * Describes a "Screen" group event in the "After" subgroup, labelled "Import Lookup Error Message
 * Box Closed", shown with the WindowIcon20 image. Its settings type is the empty
 * LookupErrorMessageSettings class. The constructor stores four services, and the descriptive
 * properties are constants. EventFired ignores the values and fires only for settings of exactly
 * that type, so settings saved for the plain lookup error event never trigger this one.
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
    public class IntegrationImportErrorMessageBoxClosedEvent : IEvent
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public IntegrationImportErrorMessageBoxClosedEvent(IEventAggregator eventaggregator,
            IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        public string Group
        {
            get { return "Screen"; }
        }

        public string SubGroup
        {
            get { return "After"; }
        }

        public string ImagePackPath
        {
            get { return @"/PriraVik.Desktop.Integration.GUI;component/Views/Images/WindowIcon20.png"; }
        }

        /// <summary>
        /// A null type, together with ControlForEditingRequired returning false, means no editing
        /// view exists for this event.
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
            get { return "Import Lookup Error Message Box Closed"; }
        }

        public Type SettingType
        {
            get { return typeof(LookupErrorMessageSettings); }
        }

        public string ListeningID
        {
            get { return "AfterIntgLkpFailMsg_20150612_0123"; }
        }

        /// <summary>
        /// Values is not consulted. The result is false for null settings, and for any object whose
        /// exact runtime type is not LookupErrorMessageSettings, including LookupErrorSettings.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            if (persistedSettings == null) { return false; }
            if (persistedSettings.GetType() == SettingType)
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
    /// This class has no members, so only its type distinguishes it from LookupErrorSettings.
    /// </summary>
    [Serializable]
    public class LookupErrorMessageSettings
    {
        public LookupErrorMessageSettings()
        {
        }
    }
}

/*
 * Describes an "Integration" group event in the "After" subgroup, labelled "Integration values
 * sent to screen". It is configured through ObjectSetEventPopupViewModel and stored as
 * ObjectSetEventSettings, which holds a TypeName. EventFired fires a listener only when the object
 * type reported in the values dictionary equals the TypeName in that listener's settings. The file
 * also declares BeforeObjectSetEventSettings, which has the same single TypeName property.
 */
using System;
using System.Collections.Generic;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;


namespace PriraVik.Desktop.Integration.GUI.Events
{
    public class ObjectSetCompletedEvent : IEvent
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public ObjectSetCompletedEvent(IEventAggregator eventaggregator,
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
        /// This returns a view-model type, and ControlForEditingRequired is true, so the TypeName
        /// is set through that popup.
        /// </summary>
        public Type ControlForEditing
        {
            get
            {
                return typeof(PriraVik.Desktop.Integration.GUI.ViewModels.ObjectSetEventPopupViewModel);
            }
        }

        public bool ControlForEditingRequired
        {
            get { return true; }
        }

        public string Description
        {
            get { return "Integration values sent to screen"; }
        }

        public Type SettingType
        {
            get { return typeof(ObjectSetEventSettings); }
        }

        public string ListeningID
        {
            get { return "6E76CFFB-A6E9-4618-A040-62BE70E285DE"; }
        }

        /// <summary>
        /// Null settings, or settings whose exact runtime type is not ObjectSetEventSettings, give
        /// false before the values are examined.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            if (persistedSettings == null) { return false; }
            if (persistedSettings.GetType() == SettingType)
            {
                ObjectSetEventSettings bes = (ObjectSetEventSettings)persistedSettings;

                // This default is kept when the values carry no object-type key. In that case the
                // later comparison succeeds only if a setting's TypeName is literally this text,
                // so the default empty TypeName does not match.
                string typeName = "ThisMonkeyLikesCoco!";
                // Each entry is visited, but only the fixed object-type key is read, and its value
                // is converted with ToString.
                foreach (KeyValuePair<string, object> value in Values)
                {
                    string keyName = value.Key;
                    if (keyName == "OBJECT_TYPE-4618-A040-62BE70E285DE")
                    {
                        typeName = value.Value.ToString();
                    }
                }
                // Exact, case-sensitive string comparison. For example, TypeName "Customer"
                // matches a value "Customer" but not "customer" or "Customers".
                if (typeName == bes.TypeName)
                {
                    return true;
                }
            }

            return false;
        }

        public Type ActingObjectType
        {
            get { return typeof(string); }
        }
    }

    [Serializable]
    public class ObjectSetEventSettings
    {
        /// <summary>
        /// Starts empty, and EventFired compares it with the object type value supplied when the
        /// event fires.
        /// </summary>
        public string TypeName { get; set; }

        public ObjectSetEventSettings()
        {
            TypeName = "";
        }
    }

    /// <summary>
    /// Has the same shape as ObjectSetEventSettings but is a distinct type, so an instance of it
    /// fails the exact type check in EventFired.
    /// </summary>
    [Serializable]
    public class BeforeObjectSetEventSettings
    {
        public string TypeName { get; set; }

        public BeforeObjectSetEventSettings()
        {
            TypeName = "";
        }
    }
}

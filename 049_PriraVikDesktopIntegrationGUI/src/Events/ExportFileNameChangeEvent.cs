/*
 * Describes a "Screen" group event with an empty subgroup, labelled "Save Object Adjust File
 * Name", whose settings type is the empty SaveObjectFileNameSettings class. The constructor stores
 * the four services it receives, and the descriptive properties all return constants. The only
 * decision is made in EventFired, which triggers purely on the runtime type of the persisted
 * settings object.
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
    public class ExportFileNameChangeEvent : IEvent
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public ExportFileNameChangeEvent(IEventAggregator eventaggregator,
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
            get { return ""; }
        }

        public string ImagePackPath
        {
            get { return @"/PriraVik.Desktop.Integration.GUI;component/Views/Images/Timer40.png"; }
        }

        /// <summary>
        /// This event has no editing view: the type is null and ControlForEditingRequired is false.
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
            get { return "Save Object Adjust File Name"; }
        }

        public Type SettingType
        {
            get { return typeof(SaveObjectFileNameSettings); }
        }

        public string ListeningID
        {
            get { return "SaveObjectFileNameEvent_20170712_NZ"; }
        }

        /// <summary>
        /// Values is ignored. The result is true only when persistedSettings is exactly a
        /// SaveObjectFileNameSettings. The null check must come first, because calling GetType on
        /// null would throw. The equality test compares exact runtime types, so an instance of a
        /// derived class, or of any other settings class, returns false.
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
    /// This class has no fields, so an instance matters to EventFired only through its type.
    /// </summary>
    [Serializable]
    public class SaveObjectFileNameSettings
    {
        public SaveObjectFileNameSettings()
        {
        }
    }
}

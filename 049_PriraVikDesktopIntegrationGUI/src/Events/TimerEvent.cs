/*
 * Describes a "Screen" group event labelled "Timer Fired". It is configured through
 * TimerEventConfigPopupViewModel and stores TimerEventSettings, which holds one TimerUniqueID.
 * EventFired matches a fired timer to a listener by comparing the "UniqueID" entry in the values
 * dictionary with the TimerUniqueID saved in that listener's settings. The constructor only stores
 * the four services it receives, and the other properties are constants.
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
    public class TimerEvent : IEvent
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public TimerEvent(IEventAggregator eventaggregator,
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
        /// This returns a view-model type, and ControlForEditingRequired is true, so the timer's ID
        /// is set through that popup.
        /// </summary>
        public Type ControlForEditing
        {
            get { return typeof(PriraVik.Desktop.Integration.GUI.ViewModels.TimerEventConfigPopupViewModel); }
        }

        public bool ControlForEditingRequired
        {
            get { return true; }
        }

        public string Description
        {
            get { return "Timer Fired"; }
        }

        public Type SettingType
        {
            get { return typeof(TimerEventSettings); }
        }

        public string ListeningID
        {
            get { return "TimerIntervalExpired_20160301"; }
        }

        /// <summary>
        /// Gives false for null settings, or for any settings object whose exact runtime type is
        /// not TimerEventSettings.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            if (persistedSettings == null) { return false; }
            if (persistedSettings.GetType() == SettingType)
            {
                TimerEventSettings tes = (TimerEventSettings)persistedSettings;

                string sUniqueID = "";

                // Only the "UniqueID" entry affects the result. If it is missing, sUniqueID stays
                // empty and matches only settings whose TimerUniqueID is still the empty default.
                foreach (KeyValuePair<string, object> value in Values)
                {
                    switch (value.Key)
                    {
                        case "EventID":
                            string ss = value.Value.ToString();
                            break;
                        case "UniqueID":
                            sUniqueID = value.Value.ToString();
                            break;
                    }
                }

                // This is an ordinal, case-sensitive comparison. For example, TimerUniqueID "T7"
                // with Values {"UniqueID": "T7"} gives true, while "t7" gives false.
                if (sUniqueID == tes.TimerUniqueID)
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
    public class TimerEventSettings
    {
        /// <summary>
        /// Starts empty, and EventFired compares it with the "UniqueID" value passed when the timer
        /// fires.
        /// </summary>
        public string TimerUniqueID { get; set; }

        public TimerEventSettings()
        {
            TimerUniqueID = "";
        }
    }
}

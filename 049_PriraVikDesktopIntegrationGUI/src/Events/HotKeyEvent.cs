/*
 * Describes a "Screen" group event labelled "Hot Key Pressed". It needs an editing control,
 * HotKeyEventConfigPopupViewModel, and keeps its configuration in HotKeyEventSettings, which holds
 * a single UniqueID. EventFired decides whether a fired hot key belongs to a given listener. It
 * does this by comparing the "UniqueID" entry of the values dictionary with the UniqueID saved in
 * that listener's settings. The constructor only stores the four services it receives.
 */
using PriraVik.Client.Infrastructure.IntegrationWizard;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;

namespace PriraVik.Desktop.Integration.GUI.Events
{
    public class HotKeyEvent : IEvent
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public HotKeyEvent(IEventAggregator eventaggregator,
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
            get { return @"/PriraVik.Desktop.Integration.GUI;component/Views/Images/HotKey40.png"; }
        }

        /// <summary>
        /// Unlike the events that have no configuration, this returns a view-model type, and
        /// ControlForEditingRequired is true.
        /// </summary>
        public Type ControlForEditing
        {
            get { return typeof(PriraVik.Desktop.Integration.GUI.ViewModels.HotKeyEventConfigPopupViewModel); }
        }

        public bool ControlForEditingRequired
        {
            get { return true; }
        }

        public string Description
        {
            get { return "Hot Key Pressed"; }
        }

        public Type SettingType
        {
            get { return typeof(HotKeyEventSettings); }
        }

        public string ListeningID
        {
            get { return "HotKeyPressed_20160301"; }
        }

        /// <summary>
        /// Returns false for null settings, and for any settings object whose runtime type is not
        /// exactly HotKeyEventSettings.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            if (persistedSettings == null) { return false; }
            if (persistedSettings.GetType() == SettingType)
            {
                HotKeyEventSettings hkes = (HotKeyEventSettings)persistedSettings;

                string sUniqueID = "";

                // Only the "UniqueID" entry changes the outcome. If that key is absent, sUniqueID
                // stays empty, and the event then matches only settings whose UniqueID is still
                // the empty default.
                foreach (KeyValuePair<string, object> value in Values)
                {
                    switch (value.Key)
                    {
                        case "HotKeyPressed_20160301":
                            string ss = value.Value.ToString();
                            break;
                        case "UniqueID":
                            sUniqueID = value.Value.ToString();
                            break;
                    }
                }

                // This is an ordinal, case-sensitive comparison. For example, settings UniqueID
                // "K1" with Values {"UniqueID": "K1"} gives true, while a value of "k1" gives
                // false.
                if (sUniqueID == hkes.UniqueID)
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
    public class HotKeyEventSettings
    {
        /// <summary>
        /// Starts empty, and EventFired compares it with the "UniqueID" value supplied when the hot
        /// key fires.
        /// </summary>
        public string UniqueID { get; set; }

        public HotKeyEventSettings()
        {
            UniqueID = "";
        }
    }
}

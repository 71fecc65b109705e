/*
 * Decides whether a raised event matches stored IntegrationLoadCompleteSettings. EventFired
 * accepts only an instance of exactly that settings type. It then takes an identifier from one
 * fixed key of Values and compares it with the settings' ListeningGUID. On a match it waits the
 * configured delay and then returns true. The other properties return fixed values, and
 * ControlForEditing names the popup view model used to edit these settings.
 */
using System.Collections.Generic;
using PriraVik.Client.Infrastructure.Adapters.Logging;

using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure;
using System;
using System.Linq.Expressions;
using System.Windows;
using PriraVik.Integration.Business;
using System.Threading;
using PriraVik.Desktop.Integration.GUI.ViewModels;


namespace PriraVik.Desktop.Integration.GUI.Events
{
    public class IntegrationLoadCompleteEvent : IEvent
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        public IntegrationLoadCompleteEvent(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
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
            get { return ""; }
        }

        public string ImagePackPath
        {
            get { return "Integration"; }
        }

        public Type ControlForEditing
        {
            get { return typeof(IntegrationLoadCompleteEventPopupViewModel); }
        }

        public bool ControlForEditingRequired
        {
            get { return true; }
        }
        public string Description
        {
            get { return "Integration load values complete"; }
        }
        public System.Type SettingType
        {
            get { return typeof(PriraVik.Desktop.Integration.GUI.Models.IntegrationLoadCompleteSettings); }
        }
        public string ListeningID
        {
            get { return @"AFTER_INTEGRATION_LOADED_DATA_20150313"; }
        }
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            // Null settings yield false before Values is touched.
            if (persistedSettings == null)
                return false;

            // Exact type comparison, so an instance of a subclass of the settings type fails here
            // and falls through to false.
            if(persistedSettings.GetType()==SettingType)
            {
                // Stays empty when the key is missing or its value is null.
                string event_guid = "";
                Models.IntegrationLoadCompleteSettings as_instance = (Models.IntegrationLoadCompleteSettings)persistedSettings;
                
                
                // Walks every entry but reads only the one fixed key. A null Values would throw
                // here.
                foreach(var keyVal in Values)
                {
                    switch(keyVal.Key)
                    {
                        case "EVENT-483F-84FA-17EE74E9CFB5":
                            if (keyVal.Value != null)
                                event_guid = keyVal.Value.ToString();
                            break;

                        default:
                            break;
                    }
                }
                
                // Ordinal, case-sensitive equality, so an identifier that differs only in letter
                // case does not match.
                if(as_instance.ListeningGUID == event_guid)
                {
                    // A zero or negative delay skips the wait. A positive one blocks the thread
                    // that called EventFired for that many milliseconds before it reports the
                    // match.
                    if(as_instance.DelayInMilliseconds > 0)
                    {
                        System.Threading.Thread.Sleep(as_instance.DelayInMilliseconds);
                    }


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
}

/*
 * Describes an IEvent under the Integration group and Before subgroup whose fire check compares an
 * object type name found in the event's values with a type name held in its persisted settings.
 * Editing those settings requires the popup view model named by ControlForEditing. EventFired
 * returns true only when the settings object is exactly the settings type and the two names match.
 */
using PriraVik.Client.Infrastructure.IntegrationWizard;
using System;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using PriraVik.Integration.Business;
using Unity;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.DataHelper.Translation;
using PriraVik.Desktop.Integration.GUI.ViewModels;
using PriraVik.Desktop.Integration.GUI.Models;

namespace PriraVik.Desktop.Integration.GUI.Events
{
    public class BeforeObjectSetEvent : IEvent
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

         

        public BeforeObjectSetEvent(IEventAggregator eventaggregator,
                              IUnityContainer container,
                              ILogger logger,
                              IUserSecurityPermissions securityRegistry)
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
            get { return "Before"; }
        }

        public string ImagePackPath
        {
            get { return "/PriraVik.Desktop.Integration.GUI;component/Views/Images/ObjectSet20.png"; }
        }

        public Type ControlForEditing
        {
            // Names the popup view model used to enter the type name to match, and
            // ControlForEditingRequired below is true to go with it.
            get { return typeof (BeforeObjectSentToScreenActionPopupViewModel); }
        }

        public bool ControlForEditingRequired
        {
            get { return true; }
        }

        public string Description
        {
            get { return "Before values sent to screen"; }
        }

        public Type SettingType
        {
            get { return typeof(BeforeObjectSetEventSettings); }
        }

        public string ListeningID
        {
            get { return "BFRE_OBJ_PUB_20160805_NZ"; }
        }

        /// <summary>
        /// Returns false for null settings or settings of any other exact type, a subclass
        /// included. Otherwise the text stored under the object-type key must equal
        /// setting.TypeName: with that key holding Invoice and TypeName Invoice the result is true,
        /// while TypeName invoice gives false.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
                if (persistedSettings != null)
                {
                    if (persistedSettings.GetType() == this.SettingType)
                    {
                        BeforeObjectSetEventSettings setting = (BeforeObjectSetEventSettings)persistedSettings;
                        
                        //declare comparison string and default value
                        string objectTypeName = "ThisMonkeyLikesCoco!";

                        //find key/value for comparison purposes
                        foreach (var dta in Values)
                        {
                            string k = dta.Key;
                            if (k == "OBJECT_TYPE-4618-A040-62BE70E285DE")
                            { 
                                // A null value stored under that key makes ToString throw, and
                                // nothing in this method catches it.
                                objectTypeName = dta.Value.ToString();
                            }
                        }
                        // When no entry carried the key, objectTypeName still holds its initial
                        // text, so the result is false unless TypeName equals that exact text; the
                        // comparison is ordinal and case-sensitive.
                        if (objectTypeName == setting.TypeName)
                        {
                            return true;
                        }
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

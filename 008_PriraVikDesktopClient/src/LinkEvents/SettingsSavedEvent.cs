/*
 * Registers the settings-saved event with the integration wizard. It listens on the same ID as
 * AfterSettingsSavedCSharp and acts on a string object. It uses the empty
 * SetttingsSaveEventLinkSettings type for its settings and has no editing control.
 */
using PriraVik.Client.Infrastructure.IntegrationWizard;
using System;
using System.Collections.Generic;

namespace PriraVik.Desktop.Client.LinkEvents
{
    public class SettingsSavedEvent : IEvent
    {
        public string Description { get => "Toolbox: Settings Saved"; }

        public Type SettingType { get => typeof(SetttingsSaveEventLinkSettings); }

        public Type ControlForEditing { get => null; }

        public bool ControlForEditingRequired { get => false; }

        public string ListeningID { get => Constants.Event_Link_Settings_Saved; }

        public Type ActingObjectType { get => typeof(string); }
        public string Group
        {
            get { return Constants.EventGroup;
          }
        }

    public string SubGroup
    {
      // SubGroup is empty, not either of the Before or After constants.
      get { return ""; }
    }

    public string ImagePackPath
        {
            get { return Constants.ImagePackPath; }
        }
        /// <summary>
        /// Returns true for every call, whatever values or persisted settings are passed in.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return true;

        }
    }
}

/*
 * Describes an IEvent under the Integration group and After subgroup for the moment user entry
 * items have been captured. Its description, icon, listening ID and settings type are constants,
 * it asks for no editing control, and EventFired approves every call without looking at its
 * arguments.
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

namespace PriraVik.Desktop.Integration.GUI.Events
{
    public class AfterUserEntryItemsCaptured : IEvent
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

         

        public AfterUserEntryItemsCaptured(IEventAggregator eventaggregator,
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
            get { return "After"; }
        }

        public string ImagePackPath
        {
            get { return "/PriraVik.Desktop.Integration.GUI;component/Views/Images/ObjectSet20.png"; }
        }

        /// <summary>
        /// Null, with ControlForEditingRequired false, means no popup is opened to edit this
        /// event's settings.
        /// </summary>
        public Type ControlForEditing
        {
            get { return null; }
        }

        public bool ControlForEditingRequired
        {
            get { return false; }
        }

        public string Description
        {
            get { return "User entry items captured"; }
        }

        public Type SettingType
        {
            get { return typeof(AfterUserEntryItemsCapturedSetttings); }
        }

        /// <summary>
        /// Constant ID shared by every instance of this event.
        /// </summary>
        public string ListeningID
        {
            get { return "AfterUserEntryItemsCaptured_20161128_nz"; }
        }

        /// <summary>
        /// Always true: the Values dictionary and persisted settings are not read, so null or empty
        /// inputs make no difference.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        public Type ActingObjectType
        {
            get { return typeof(string); }
        }
    }


    /// <summary>
    /// No members; it is only the concrete type that SettingType reports.
    /// </summary>
    [Serializable]
    public class AfterUserEntryItemsCapturedSetttings
    {
        
    }

}

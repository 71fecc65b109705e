/*
 * Describes an IEvent under the Integration group and Before subgroup for the point where a
 * DataTable has been mapped to an object. All its properties are constants, it has no editing
 * popup, and its fire check accepts every call.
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
    public class AfterLinkDataSetEvent : IEvent
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

         

        public AfterLinkDataSetEvent(IEventAggregator eventaggregator,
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

        /// <summary>
        /// No editor type is returned, and ControlForEditingRequired below is false to match.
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
            get { return "DataTable mapped to object"; }
        }

        public Type SettingType
        {
            get { return typeof(AfterLinkDataSetFoundSetttings); }
        }

        /// <summary>
        /// A constant, so each instance of this event reports the same listening ID to whatever
        /// matches events by it.
        /// </summary>
        public string ListeningID
        {
            get { return "AfterLinkDataSetFnd_20160805_nz"; }
        }

        /// <summary>
        /// Returns true regardless of the values or settings passed, including null for either.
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
    /// Empty settings type named by SettingType; it holds nothing to persist or edit.
    /// </summary>
    [Serializable]
    public class AfterLinkDataSetFoundSetttings
    {
      
    }

}

/*
 * Describes an IEvent under the Integration group and Before subgroup, described as a batch data
 * set being empty. Each property returns a fixed value, no editing control is needed, and the fire
 * check accepts every call, so the event's meaning comes only from when it is raised.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using Unity;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper.Translation;
using PriraVik.Client.Infrastructure.Adapters.Logging;

namespace PriraVik.Desktop.Integration.GUI.Events
{
    public class BatchDataSetEmptyEvent : IEvent
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Stores the four injected services in private fields; nothing else happens during
        /// construction.
        /// </summary>
        public BatchDataSetEmptyEvent(IEventAggregator eventaggregator,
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
        /// No editor type; ControlForEditingRequired below is false, so settings are never edited
        /// through a popup.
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
            get { return "Batch Data Set Empty"; }
        }

        public Type SettingType
        {
            get { return typeof(BatchDataSetEmptySettings); }
        }

        /// <summary>
        /// Fixed listening ID returned by every instance.
        /// </summary>
        public string ListeningID
        {
            get { return "BatchDataSetIsEmpty_20161018"; }
        }

        /// <summary>
        /// Returns true for any input, null values and null settings included.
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
    /// Empty settings type reported by SettingType; there is nothing to configure.
    /// </summary>
    [Serializable]
    public class BatchDataSetEmptySettings
    {
       
    }
}

/*
 * Describes an IEvent for a batch item that failed processing, grouped under Integration and the
 * After subgroup with a fixed icon, description and listening ID. No editing popup is attached,
 * the settings type is an empty serializable class, and the fire check accepts every call.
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
    public class AfterBatchItemProcessedFailurEvent : IEvent
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public AfterBatchItemProcessedFailurEvent(IEventAggregator eventaggregator,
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
            get { return "Batch After Processed Failure"; }
        }

        public Type SettingType
        {
            get { return typeof(AfterBatchItemProcessedFailureSettings); }
        }

        /// <summary>
        /// The ID is a constant string, so every instance of this event answers to the same
        /// listening ID.
        /// </summary>
        public string ListeningID
        {
            get { return "AfterBatchProcessedFailure_20161019_nz"; }
        }

        /// <summary>
        /// Returns true whatever dictionary or settings object arrives, null included, so no
        /// filtering of firings happens here.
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
    /// Empty, so there is nothing to configure for this event; SettingType still points here so a
    /// concrete settings type is reported.
    /// </summary>
    [Serializable]
    public class AfterBatchItemProcessedFailureSettings
    {
      
     }

}

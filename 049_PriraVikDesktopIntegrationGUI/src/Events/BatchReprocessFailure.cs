/*
 * Describes an IEvent under the Integration group and Before subgroup for a batch reprocess
 * failure. Its properties return constants, it needs no editing control, and its fire check
 * accepts every call without reading the values or settings.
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
using System.Windows;

namespace PriraVik.Desktop.Integration.GUI.Events
{
    public class BatchReprocessFailure : IEvent
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

         

        public BatchReprocessFailure(IEventAggregator eventaggregator,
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
        /// Null here, with ControlForEditingRequired false, means this event has no settings popup.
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
            get { return "Batch Reprocess Failure"; }
        }

        public Type SettingType
        {
            get { return typeof(BatchReprocessFailureSettings); }
        }

        /// <summary>
        /// Constant string; every instance reports this same listening ID.
        /// </summary>
        public string ListeningID
        {
            get { return "BeforeBatchReprocessItem_20161019_nz"; }
        }

        /// <summary>
        /// Unconditionally true; neither argument is read, so null input is accepted.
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
    /// Has no fields; it exists as the concrete type returned by SettingType.
    /// </summary>
    [Serializable]
    public class BatchReprocessFailureSettings
    {
      
    }

}

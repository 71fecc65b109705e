/*
 * Describes an IEvent under the Integration group and Before subgroup for a batch DataTable
 * received before objects are mapped. Every property returns a constant, no editor control is
 * attached, and EventFired accepts any input, so nothing in this class distinguishes one firing
 * from another.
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
    public class AfterLinkBatchDataSetEvent : IEvent
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

         

        public AfterLinkBatchDataSetEvent(IEventAggregator eventaggregator,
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
        /// Returning null matches ControlForEditingRequired being false: there is no popup for
        /// editing this event's settings.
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
            get { return "Batch: DataTable received before objects mapped"; }
        }

        public Type SettingType
        {
            get { return typeof(AfterLinkBatchDataSetFoundSetttings); }
        }

        public string ListeningID
        {
            // Fixed string, so every instance reports the same listening ID; this one belongs to
            // the Before subgroup rather than After.
            get { return "AfterBtchDataSetFnd_20160805_nz"; }
        }

        /// <summary>
        /// Unconditionally true; neither the Values dictionary nor the persisted settings object is
        /// inspected, and null for either is accepted.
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
    /// Carries no fields and is the type SettingType reports for this event.
    /// </summary>
    [Serializable]
    public class AfterLinkBatchDataSetFoundSetttings
    {

    }

}

/*
 * Declares a Prism pub/sub event whose payload carries a list of additional fields, a status and a
 * GUID string. Beside it is an IEvent that describes itself under the Integration group and After
 * subgroup as the point when all batch records have been processed. The IEvent keeps the services
 * passed to its constructor and returns a constant description, icon, settings type and listening
 * ID. Its EventFired check accepts every call, so whether it fires rests entirely on who raises
 * it.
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
    /// <summary>
    /// Subscribers get this event from the event aggregator with GetEvent and receive whatever
    /// payload object a publisher passes to Publish.
    /// </summary>
    public class AdditionalDataSelectionMadeEvent : CompositePresentationEvent<AdditionalDataSelectionMadePayload>
    {
    }

    public class AdditionalDataSelectionMadePayload
    {
        /// <summary>
        /// Fields starts as an empty list rather than null, Status as NotSet and GUID as the text
        /// notSet, so a payload published without any assignment still has every property
        /// populated.
        /// </summary>
        public AdditionalDataSelectionMadePayload()
        {
            this.Fields = new List<AdditionalField>();
            this.Status = PriraVik.Desktop.Integration.GUI.Events.Status.NotSet;
            this.GUID = "notSet";
        }
        public List<AdditionalField> Fields { get; set; }

        public Status Status { get; set; }

        public string GUID { get; set; }
    }
}

namespace PriraVik.Desktop.Integration.GUI.Events
{
    public class AfterBatchProcessComplete : IEvent
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

         

        public AfterBatchProcessComplete(IEventAggregator eventaggregator,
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
            // Null here pairs with ControlForEditingRequired returning false, so no popup is tied
            // to editing this event's settings.
            get { return null; }
        }

        public bool ControlForEditingRequired
        {
            get { return false; }
        }

        public string Description
        {
            get { return "Batch After All Records Processed"; }
        }

        public Type SettingType
        {
            get { return typeof(AfterBatchAllItemsProccessedSettings); }
        }

        /// <summary>
        /// If a LINK Integration has 2 After Event, they must differ by a small text string after "_"
        /// This event restricts to an all records completed event
        /// </summary>
        public string ListeningID
        {
            get { return "AfterBatchProcessIsComplete_20161024_0715_nz"; }
        }

        /// <summary>
        /// Ignores both arguments and returns true, even when Values or persistedSettings is null.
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
    /// Has no members, so there is nothing to configure; SettingType returns this type so the event
    /// still reports a concrete settings type.
    /// </summary>
    [Serializable]
    public class AfterBatchAllItemsProccessedSettings
    {
       
    }

}

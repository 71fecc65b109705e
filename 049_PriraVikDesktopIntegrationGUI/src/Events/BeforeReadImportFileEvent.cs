/*
 * Describes an integration event in the "Integration" group and "Before" subgroup, labelled "Read
 * Import File", that has no editing control and uses the empty BeforeReadImportFileSettings class
 * for its settings. The constructor stores the four services it receives in private fields. Every
 * other property returns a constant. EventFired returns true whatever it is given, so a listener
 * on this event is always triggered.
 */
using System;
using System.Collections.Generic;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;

namespace PriraVik.Desktop.Integration.GUI.Events
{
    public class BeforeReadImportFileEvent : IEvent
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public BeforeReadImportFileEvent(IEventAggregator eventaggregator,
            IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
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
            get { return @"/PriraVik.Desktop.Integration.GUI;component/Views/Images/ObjectSet20.png"; }
        }

        /// <summary>
        /// A null type here, together with ControlForEditingRequired returning false, means this
        /// event has no configuration view.
        /// </summary>
        public Type ControlForEditing
        {
            get
            {
                return null;
            }
        }

        public bool ControlForEditingRequired
        {
            get { return false; }
        }

        public string Description
        {
            get { return "Read Import File"; }
        }

        public Type SettingType
        {
            get { return typeof(BeforeReadImportFileSettings); }
        }

        public string ListeningID
        {
            get { return "LinkFileBeforeReadFileForDataset_20161018"; }
        }

        /// <summary>
        /// Neither argument is read. Both a null dictionary and null settings still give true.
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
    /// This class has no members, so only its type, which SettingType reports, identifies these
    /// settings.
    /// </summary>
    [Serializable]
    public class BeforeReadImportFileSettings
    {
        public BeforeReadImportFileSettings()
        {
        }
    }
}

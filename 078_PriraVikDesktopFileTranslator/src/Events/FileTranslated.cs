/*
 * Defines the "File Translated" event for the integration wizard. It supplies the group, icon,
 * description, settings type and the listening ID used to match raised events. The constructor
 * keeps the injected services in fields. FileTranslatedSetting carries no data, and no editing
 * control is offered.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;

namespace PriraVik.Desktop.File.Translator.Events
{
    public class FileTranslated : IEvent
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public FileTranslated(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        public string Group
        {
            get { return "File IO"; }
        }

        public string SubGroup
        {
            get { return ""; }
        }

        /// <summary>
        /// Pack URI into the PriraVik.Desktop.Link.ActionEvents.IO assembly, which must be loadable
        /// for the image to show.
        /// </summary>
        public string ImagePackPath
        {
            get { return "/PriraVik.Desktop.Link.ActionEvents.IO;component/Views/Images/FileIO.png"; }
        }

        /// <summary>
        /// Null because no editor exists, which matches ControlForEditingRequired returning false.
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
            get { return "File Translated"; }
        }

        /// <summary>
        /// Returns true whatever values or persisted settings arrive, so every raise that reaches
        /// this definition counts as fired.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, 
            object persistedSettings)
        {
            return true;
        }

        /// <summary>
        /// Key the wizard engine uses to route a raised event to this definition. It differs from
        /// the failure event's ID only in its wording.
        /// </summary>
        public string ListeningID
        {
            get { return "LinkFileHasBeenTranslated_20160504"; }
        }

        public Type SettingType
        {
            get { return typeof(FileTranslatedSetting); }
        }

        public Type ActingObjectType
        {
            get { return typeof(ActingObject); }
        }
    }

    /// <summary>
    /// Holds no settings. It is the type that SettingType reports for this event.
    /// </summary>
    [Serializable]
    public class FileTranslatedSetting
    {
        public FileTranslatedSetting()
        {
        }
    }
}

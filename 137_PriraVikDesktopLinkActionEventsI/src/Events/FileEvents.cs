using System;
using System.Collections.Generic;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Link.ActionEvents.IO.Models;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.Link.ActionEvents.IO.Events
{
    /// <summary>
    /// The Link events the file actions raise (file found, moved, deleted, and their failures).
    /// None has settings to edit: the engine hands each event only the values of its own
    /// listening ID, so each fires whenever it is raised.
    /// </summary>
    public abstract class FileEventBase : IEvent
    {
        protected IEventAggregator _EventAggregator;
        protected IUnityContainer _Container;
        protected ILogger _Logger;
        protected IUserSecurityPermissions _SecurityRegistry;

        protected FileEventBase(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        public abstract string Description { get; }

        public abstract string ListeningID { get; }

        public abstract string SubGroup { get; }

        public Type SettingType { get { return typeof(FileEventSettings); } }

        public Type ControlForEditing { get { return null; } }

        public bool ControlForEditingRequired { get { return false; } }

        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return persistedSettings != null && persistedSettings.GetType() == SettingType;
        }

        public Type ActingObjectType { get { return typeof(FileIO); } }

        public string Group { get { return Models.Constants.EventGroup; } }

        public string ImagePackPath { get { return Models.Constants.ImagePackPath; } }
    }

    [Serializable]
    public class FileEventSettings
    {
    }

    public class FilesFoundEvent : FileEventBase
    {
        public FilesFoundEvent(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(eventaggregator, container, logger, securityRegistry) { }
        public override string Description { get { return "File Found In Watch Folder"; } }
        public override string ListeningID { get { return Models.Constants.FileFoundEventListeningID; } }
        public override string SubGroup { get { return Models.Constants.EventSubGroupBefore; } }
    }

    public class FileDeletedEvent : FileEventBase
    {
        public FileDeletedEvent(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(eventaggregator, container, logger, securityRegistry) { }
        public override string Description { get { return "File Deleted"; } }
        public override string ListeningID { get { return Models.Constants.FileDeletedEventListeningID; } }
        public override string SubGroup { get { return Models.Constants.EventSubGroupAfter; } }
    }

    public class FileDeleteFailureEvent : FileEventBase
    {
        public FileDeleteFailureEvent(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(eventaggregator, container, logger, securityRegistry) { }
        public override string Description { get { return "File Delete Failed"; } }
        public override string ListeningID { get { return Models.Constants.FileDeletedFailureListeningID; } }
        public override string SubGroup { get { return Models.Constants.EventSubGroupAfter; } }
    }

    public class FileMoveEvent : FileEventBase
    {
        public FileMoveEvent(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(eventaggregator, container, logger, securityRegistry) { }
        public override string Description { get { return "File Moved"; } }
        public override string ListeningID { get { return Models.Constants.FileMovedListeningID; } }
        public override string SubGroup { get { return Models.Constants.EventSubGroupAfter; } }
    }

    public class FileMoveFailureEvent : FileEventBase
    {
        public FileMoveFailureEvent(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(eventaggregator, container, logger, securityRegistry) { }
        public override string Description { get { return "File Move Failed"; } }
        public override string ListeningID { get { return Models.Constants.FileMovedFailureListeningID; } }
        public override string SubGroup { get { return Models.Constants.EventSubGroupAfter; } }
    }
}

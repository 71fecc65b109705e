/*
 * Defines the failure counterpart of the file-translated event: the same group and icon, with its
 * own description, settings type and listening ID. TranslateFileAction raises this ID, with the
 * error text under LinkIOErrorMessage, when starting or running a translation throws and the
 * selected integration is a wizard. EventFired accepts any input.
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
    public class FileTranslatedFailure : IEvent
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public FileTranslatedFailure(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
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
        /// Pack URI into another assembly. The icon appears only if that assembly can be loaded.
        /// </summary>
        public string ImagePackPath
        {
            get { return "/PriraVik.Desktop.Link.ActionEvents.IO;component/Views/Images/FileIO.png"; }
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
            get { return "File Translated Failure"; }
        }

        public bool EventFired(Dictionary<string, object> Values,
            object persistedSettings)
        {
            return true;
        }

        /// <summary>
        /// Must equal the ID string that TranslateFileAction passes to ProcessEvent when a
        /// translation fails.
        /// </summary>
        public string ListeningID
        {
            get { return "LinkFileHasFailedTranslated_20160504"; }
        }

        public Type SettingType
        {
            get { return typeof(FileTranslatedSettingFailure); }
        }

        public Type ActingObjectType
        {
            get { return typeof(ActingObject); }
        }
    }

    /// <summary>
    /// Empty settings type, returned by SettingType.
    /// </summary>
    [Serializable]
    public class FileTranslatedSettingFailure
    {
        public FileTranslatedSettingFailure()
        {
        }
    }
}

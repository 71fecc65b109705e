using System;
using System.Collections.Generic;
using System.IO;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Link.ActionEvents.IO.Models;
using PriraVik.Desktop.Link.ActionEvents.IO.ViewModels;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.Link.ActionEvents.IO.Actions
{
    /// <summary>
    /// Looks in the settings' watch folder and raises the file found event once for each file
    /// there, with the file and folder names.
    /// </summary>
    public class CheckWatchFolder : FileActionBase, IAction
    {
        public CheckWatchFolder(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(eventaggregator, container, logger, securityRegistry)
        {
        }

        public string Description { get { return "File IO: Check Watch Folder"; } }

        public Type SettingType { get { return typeof(WatchFolderSettings); } }

        public Type ControlForEditing { get { return typeof(WatchFolderEventSettingsPopupViewModel); } }

        public void ApplyAction(ref Dictionary<string, object> Values, object persistedSettings)
        {
            if (persistedSettings == null || persistedSettings.GetType() != SettingType)
            {
                return;
            }
            string folder = ((WatchFolderSettings)persistedSettings).Folder;
            if (string.IsNullOrWhiteSpace(folder) || !Directory.Exists(folder))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(folder))
            {
                Dictionary<string, object> found = new Dictionary<string, object>();
                found.Add(Models.Constants.FileNameID, file);
                found.Add(Models.Constants.FolderNameConstant, folder);
                RaiseEvent(Models.Constants.FileFoundEventListeningID, found);
            }
        }
    }

    [Serializable]
    public class WatchFolderSettings
    {
        public string Folder { get; set; }
    }
}

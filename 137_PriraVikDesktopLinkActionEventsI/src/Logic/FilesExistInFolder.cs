using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Link.ActionEvents.IO.Actions;
using PriraVik.Desktop.Link.ActionEvents.IO.Models;
using PriraVik.Desktop.Link.ActionEvents.IO.ViewModels;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.Link.ActionEvents.IO.Logic
{
    /// <summary>
    /// Passes when the Link folder (LinkFolderName_20160501) holds a file with the settings'
    /// extension (any when empty) whose name passes the settings' filter.
    /// </summary>
    public class FilesExistInFolder : ILogicItem
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public FilesExistInFolder(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        public string Description { get { return "Watch Folder: Files Exist In Folder"; } }

        public Type SettingType { get { return typeof(FileExistsInFolderSettings); } }

        public Type ControlForEditing { get { return typeof(FileExistInFolderLogicItemPopupViewModel); } }

        public Type EditingType { get { return typeof(FileIO); } }

        public bool ProcessLogicEvent(ref Dictionary<string, object> Values, object persistedSettings)
        {
            if (persistedSettings == null || persistedSettings.GetType() != SettingType)
            {
                return false;
            }
            string folder = FileActionBase.ReadValue(Values, Models.Constants.FolderNameConstant);
            if (!Directory.Exists(folder))
            {
                return false;
            }
            FileExistsInFolderSettings settings = (FileExistsInFolderSettings)persistedSettings;
            string extension = (settings.Extension ?? "").Trim().TrimStart('*').TrimStart('.');
            string text = settings.FilterText ?? "";
            return Directory.GetFiles(folder).Any(file =>
            {
                if (extension.Length > 0 && !string.Equals(Path.GetExtension(file).TrimStart('.'), extension, StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
                string name = Path.GetFileNameWithoutExtension(file);
                switch (settings.Filter)
                {
                    case FileExistsFilter.StartsWith: return name.StartsWith(text, StringComparison.OrdinalIgnoreCase);
                    case FileExistsFilter.EndsWith: return name.EndsWith(text, StringComparison.OrdinalIgnoreCase);
                    case FileExistsFilter.Contains: return name.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
                    default: return true;
                }
            });
        }
    }

    [Serializable]
    public class FileExistsInFolderSettings
    {
        public string Extension { get; set; }
        public FileExistsFilter Filter { get; set; }
        public string FilterText { get; set; }
        public PriraVik.DataHelper.Translation.JoinOperation JoinType { get; set; }
    }
}

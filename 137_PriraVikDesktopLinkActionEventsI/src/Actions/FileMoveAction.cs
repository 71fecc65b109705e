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
    /// Moves the file named in the Link values (FileName_20160501) to the settings' folder, renamed
    /// as the settings say, and raises the file moved, or not moved, event.
    /// </summary>
    public class FileMoveAction : FileActionBase, IAction
    {
        public FileMoveAction(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(eventaggregator, container, logger, securityRegistry)
        {
        }

        public string Description { get { return "File IO: Move File"; } }

        public Type SettingType { get { return typeof(FileMoveActionSettings); } }

        public Type ControlForEditing { get { return typeof(MoveFileActionPopupViewModel); } }

        public void ApplyAction(ref Dictionary<string, object> Values, object persistedSettings)
        {
            if (persistedSettings == null || persistedSettings.GetType() != SettingType)
            {
                return;
            }
            FileMoveActionSettings settings = (FileMoveActionSettings)persistedSettings;
            string fileName = ReadValue(Values, Models.Constants.FileNameID);
            Dictionary<string, object> result = new Dictionary<string, object>();
            result.Add(Models.Constants.FileNameID, fileName);
            try
            {
                string newFile = Path.Combine(settings.NewFolder, NewFileName(settings, fileName, DateTime.Now));
                if (File.Exists(newFile) && settings.DeleteExistingFileWithName)
                {
                    File.Delete(newFile);
                }
                File.Move(fileName, newFile);
                Values[Models.Constants.NewFileName] = newFile;
                result.Add(Models.Constants.NewFileName, newFile);
                RaiseEvent(Models.Constants.FileMovedListeningID, result);
            }
            catch (Exception ex)
            {
                result.Add(Models.Constants.ErrorMessage, ex.Message);
                RaiseEvent(Models.Constants.FileMovedFailureListeningID, result);
            }
        }

        /// <summary>
        /// The moved file's name: the settings' text before or after the name (or in its place),
        /// then the date and time when AppendDate is set, with the original extension.
        /// </summary>
        public static string NewFileName(FileMoveActionSettings settings, string fileName, DateTime now)
        {
            string name = Path.GetFileNameWithoutExtension(fileName);
            string text = settings.AppendText ?? "";
            switch (settings.AppendTextTo)
            {
                case AppendNameType.AppendStart:
                    name = text + name;
                    break;
                case AppendNameType.AppendEnd:
                    name = name + text;
                    break;
                case AppendNameType.ReplaceName:
                    name = text;
                    break;
            }
            if (settings.AppendDate)
            {
                name = name + "_" + now.ToString("yyyyMMddHHmmss");
            }
            return name + Path.GetExtension(fileName);
        }
    }

    [Serializable]
    public class FileMoveActionSettings
    {
        public string NewFolder { get; set; }
        public bool AppendDate { get; set; }
        public bool DeleteExistingFileWithName { get; set; }
        public AppendNameType AppendTextTo { get; set; }
        public string AppendText { get; set; }
    }
}

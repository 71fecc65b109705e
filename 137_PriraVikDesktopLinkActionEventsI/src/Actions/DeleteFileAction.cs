using System;
using System.Collections.Generic;
using System.IO;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Link.ActionEvents.IO.Models;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.Link.ActionEvents.IO.Actions
{
    /// <summary>
    /// Deletes the file named in the Link values and raises the file deleted, or not deleted,
    /// event. It has no settings to edit.
    /// </summary>
    public class DeleteFileAction : FileActionBase, IAction
    {
        public DeleteFileAction(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(eventaggregator, container, logger, securityRegistry)
        {
        }

        public string Description { get { return "File IO: Delete File"; } }

        public Type SettingType { get { return typeof(DeleteFileActionSettings); } }

        public Type ControlForEditing { get { return null; } }

        public void ApplyAction(ref Dictionary<string, object> Values, object persistedSettings)
        {
            if (persistedSettings == null || persistedSettings.GetType() != SettingType)
            {
                return;
            }
            string fileName = ReadValue(Values, Models.Constants.FileNameID);
            Dictionary<string, object> result = new Dictionary<string, object>();
            result.Add(Models.Constants.FileNameID, fileName);
            try
            {
                if (!File.Exists(fileName))
                {
                    throw new FileNotFoundException("File not found: " + fileName, fileName);
                }
                File.Delete(fileName);
                RaiseEvent(Models.Constants.FileDeletedEventListeningID, result);
            }
            catch (Exception ex)
            {
                result.Add(Models.Constants.ErrorMessage, ex.Message);
                RaiseEvent(Models.Constants.FileDeletedFailureListeningID, result);
            }
        }
    }

    [Serializable]
    public class DeleteFileActionSettings
    {
    }
}

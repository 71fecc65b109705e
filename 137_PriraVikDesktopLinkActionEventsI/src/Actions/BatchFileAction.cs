using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Link.ActionEvents.IO.ViewModels;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.Link.ActionEvents.IO.Actions
{
    /// <summary>
    /// Writes the settings' batch commands to a temporary .bat file and runs it, in a console
    /// window when DisplayConsole is set, waiting for it when WaitForExit is set.
    /// </summary>
    public class BatchFileAction : FileActionBase, IAction
    {
        public BatchFileAction(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(eventaggregator, container, logger, securityRegistry)
        {
        }

        public string Description { get { return "File IO: Run Batch Commands"; } }

        public Type SettingType { get { return typeof(BatchFileActionSettings); } }

        public Type ControlForEditing { get { return typeof(ExecuteBATActionPopupViewModel); } }

        public void ApplyAction(ref Dictionary<string, object> Values, object persistedSettings)
        {
            if (persistedSettings == null || persistedSettings.GetType() != SettingType)
            {
                return;
            }
            BatchFileActionSettings settings = (BatchFileActionSettings)persistedSettings;
            string batFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bat");
            File.WriteAllText(batFile, settings.BatchFile ?? "");
            ProcessStartInfo start = new ProcessStartInfo(batFile);
            start.UseShellExecute = false;
            start.CreateNoWindow = !settings.DisplayConsole;
            using (Process process = Process.Start(start))
            {
                if (settings.WaitForExit)
                {
                    process.WaitForExit();
                }
            }
        }
    }

    [Serializable]
    public class BatchFileActionSettings
    {
        public string BatchFile { get; set; }
        public bool WaitForExit { get; set; }
        public bool DisplayConsole { get; set; }
    }
}

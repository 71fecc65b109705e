/*
 * Starts an external process, or opens a file or URL, as described by a RunAppActionSetting.
 * ApplyAction checks the settings type and logs the run when link logging is on. It then copies
 * each setting onto a ProcessStartInfo, maps the setting's own window style enum onto
 * ProcessWindowStyle and calls Process.Start. The settings are edited through
 * StartApplicationActionPopupViewModel.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Desktop.Integration.GUI.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace PriraVik.Desktop.Integration.GUI.Actions
{
    /// <summary>
    /// It is serializable. Every string starts empty and both flags start false with a Normal
    /// window, so a fresh setting names nothing to start until FileNameOrURL is filled in.
    /// </summary>
    [Serializable]
    public class RunAppActionSetting
    {
        public string CommandLineArguments { get; set; }
        public string FileNameOrURL { get; set; }
        /// <summary>
        /// Copied to ProcessStartInfo.UseShellExecute, which decides whether the operating system
        /// shell or a direct process launch handles FileNameOrURL.
        /// </summary>
        public bool UseOperatingShell { get; set; }
        public AppWindowStyles WindowStyle { get; set; }
        public string WorkingDirectory { get; set; }
        public bool CreateNoWindow { get; set; }

        public RunAppActionSetting()
        {
            CommandLineArguments = "";
            FileNameOrURL = "";
            UseOperatingShell = false;
            WindowStyle = AppWindowStyles.Normal;
            WorkingDirectory = "";
            CreateNoWindow = false;
        }
    }

    public class RunAppAction : IAction
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        public RunAppAction(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        public System.Type ControlForEditing
        {
            get { return typeof(ViewModels.StartApplicationActionPopupViewModel); }
        }

        public string Description
        {
            get { return "Start Application"; }
        }

        public void ApplyAction(ref Dictionary<string, object> Values, object sts)
        {
            if (sts == null)
            {
                return;
            }
            // Null settings, or settings of another exact runtime type, start nothing.
            if (sts.GetType() == SettingType)
            {
                ILinkLoggingEnabled debug = _Container.Resolve<ILinkLoggingEnabled>();
                if (debug.Enabled)
                {
                    _EventAggregator.GetEvent<LogAction>().Publish(new ActionLogPayload()
                    {
                        Name = "Running Action: " + Description,
                        Values = Values
                    });
                }

                // The cast comes after logging, so the log entry is written even if a later step
                // throws.
                RunAppActionSetting settings = (RunAppActionSetting)sts;

                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.Arguments = settings.CommandLineArguments;
                startInfo.CreateNoWindow = settings.CreateNoWindow;
                startInfo.FileName = settings.FileNameOrURL;
                startInfo.UseShellExecute = settings.UseOperatingShell;
                // Each of the four AppWindowStyles values maps to the ProcessWindowStyle of the
                // same name. Any other value leaves WindowStyle at ProcessStartInfo's default.
                switch (settings.WindowStyle)
                {
                    case AppWindowStyles.Hidden:
                        startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                        break;
                    case AppWindowStyles.Maximized:
                        startInfo.WindowStyle = ProcessWindowStyle.Maximized;
                        break;
                    case AppWindowStyles.Minimized:
                        startInfo.WindowStyle = ProcessWindowStyle.Minimized;
                        break;
                    case AppWindowStyles.Normal:
                        startInfo.WindowStyle = ProcessWindowStyle.Normal;
                        break;
                    default:
                        break;
                }
                startInfo.WorkingDirectory = settings.WorkingDirectory;
                // The returned Process is not kept, so the exit is neither awaited nor inspected.
                // An exception from Process.Start, such as for a file that cannot be found, goes
                // straight to the caller of ApplyAction.
                Process.Start(startInfo);
            }
        }
                
        public System.Type ObjectType
        {
            get { return typeof(System.String); }
        }

        public bool ProceedSet
        {
            get { return false; }
        }

        public System.Type SettingType
        {
            get { return typeof(RunAppActionSetting); }
        }
    }
}

/*
 * Serializable data holder whose file name is given by FileName. The constructor sets every
 * property, so a new instance means no pending shell install, no probe adjustment, launcher
 * version 0, not a first-time install, and an empty installed-files list.
 */
using System;
using System.Collections.Generic;

namespace ToolboxLauncher.Model
{
    [Serializable]
    public class ShellInstallStatus
    {
        public const string FileName = "ShellInstallStatus.XML";

        public ShellInstallStatus()
        {
            // Defaults
            InstallNewShell = false;            
            InstallNewShellPath = "";
            AdjustFileProbes = false;
            ApplicationLauncherVersion = 0;
            ShellFilesInstalled = new List<string>();
            FirstTimeInstall = false;
        }

        public bool InstallNewShell { get; set; }

        public string InstallNewShellPath { get; set; }

        public bool AdjustFileProbes { get; set; }

        public Int32 ApplicationLauncherVersion { get; set; }

        public List<string> ShellFilesInstalled { get; set; }

        public bool FirstTimeInstall { get; set; }

    }
}

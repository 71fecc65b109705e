/*
 * Copies the machine-level Start Modules settings that a mass installer left under another
 * machine's name over to the current machine, at most once per machine name. The installer
 * machine's name is read from a file under the settings path. A second file, under
 * NewInstallSettings, records the machine that has already been migrated. MigrateStartupItems
 * checks both files against Environment.MachineName, resolves the settings collection from the
 * container, loads and saves it, and then writes the marker.
 */
using System;
using System.IO;
using System.Net;

using Unity;
using Microsoft.Practices.Prism.Events;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.BusinessObjects;

namespace PriraVik.Desktop.ModuleConfigurationRepair.Models
{
    public class StartupItemsMigration : IStartupItems
    {
        #region Member Vairables
        const string MassInstallerCreatedFileName = "CustomInstallerCreatedFrom.cfg";

        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        #endregion

        #region Properties

        private static string MassFilePath => $@"{Paths.SettingsPath}{MassInstallerCreatedFileName}";
        private static string NewInstallSettingPath => $@"{Paths.SettingsPath}\NewInstallSettings\";
        private static string MigratedStartupPath => $@"{NewInstallSettingPath}StartupMigrated.cfg";

        /// <summary>
        /// Trimmed content of the installer file. A missing or unreadable file yields an empty
        /// string, which makes MigrateStartupItems return at once.
        /// </summary>
        private string MassInstallerMachineName
        {
            get
            {
                string result = "";

                try
                {
                    if (File.Exists(MassFilePath))
                    {
                        result = File.ReadAllText(MassFilePath);
                    }
                }
                catch (System.Exception) { }

                return result.Trim();
            }
        }

        private string MachineDomainName
        {
            get
            {                
                IPHostEntry host = Dns.GetHostEntry("localhost");
                return host.HostName;
            }
        }

        private string MigratedMachineName
        {
            get
            {
                string result = "";

                try
                {
                    if (File.Exists(MigratedStartupPath))
                    {
                        result = File.ReadAllText(MigratedStartupPath);
                    }
                }
                catch (System.Exception) { }

                return result.Trim();
            }

            // Deletes and rewrites the marker, using Environment.MachineName when the value is
            // null. Errors are swallowed: if the NewInstallSettings folder is missing, the write
            // fails silently and the next run migrates again.
            set
            {
                try
                {
                    if (File.Exists(MigratedStartupPath))
                    {
                        File.Delete(MigratedStartupPath);
                    }

                    File.WriteAllText(MigratedStartupPath, value ?? Environment.MachineName);
                }
                catch (System.Exception) { }
            }
        }
        #endregion

        #region Constructor(s)
        public StartupItemsMigration(IEventAggregator eventaggregator, IUnityContainer container)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
        }
        #endregion

        #region Public Method(s)
        public void MigrateStartupItems()
        {
            if(string.IsNullOrEmpty(MassInstallerMachineName))
                return;

            // already migrated on this machine
            if (MigratedMachineName == Environment.MachineName) 
                return;

            SettingsImplementationLevel settingImplementationLevel = SettingsImplementationLevel.Machine;

            var startupItems = _Container.Resolve<ISettingsCollection>("Start Modules");

            if(startupItems != null)
            {
                // Load reads the settings stored for the installer machine, and Save writes the
                // same set under this machine's name; the marker is written only after both calls.
                startupItems.Load(settingImplementationLevel, MassInstallerMachineName);
                startupItems.Save(settingImplementationLevel, Environment.MachineName);

                MigratedMachineName = Environment.MachineName;
            }
        }
        #endregion  
    }
}

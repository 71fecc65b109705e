// This module's own saved state (the SQLite migration's progress
// and postponements, and whether the reporting service is enabled), read and written through
// SettingsHelper.
using System;

namespace PriraVik.Desktop.ModuleConfigurationRepair.Models
{
    public class Settings
    {
        public bool SQLCEMigrated { get; set; }
        public int MigrationPostponeCount { get; set; }
        public DateTime LastUpdateDate { get; set; }
        public bool ReportingServiceEnabled { get; set; }
    }

    /// <summary>
    /// Keeps the settings as XML in the settings folder, named after SettingsName. A missing or
    /// unreadable file gives new settings.
    /// </summary>
    public static class SettingsHelper
    {
        private static string FilePath
        {
            get { return PriraVik.Client.Infrastructure.Paths.SettingsPath + SettingsName.Name + ".XML"; }
        }

        public static Settings LoadSettings()
        {
            try
            {
                if (System.IO.File.Exists(FilePath))
                {
                    using (var reader = new System.IO.StreamReader(FilePath))
                    {
                        return (Settings)new System.Xml.Serialization.XmlSerializer(typeof(Settings)).Deserialize(reader);
                    }
                }
            }
            catch (Exception) { }
            return new Settings();
        }

        public static void SaveSettings(Settings settings)
        {
            using (var writer = new System.IO.StreamWriter(FilePath))
            {
                new System.Xml.Serialization.XmlSerializer(typeof(Settings)).Serialize(writer, settings);
            }
        }
    }
}

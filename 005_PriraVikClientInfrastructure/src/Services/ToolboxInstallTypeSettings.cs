using System.IO;

using PriraVik.BusinessObjects.Enums;
using PriraVik.Compression;
using PriraVik.Logging;
using System;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Persists the install type as a single keyword in a settings file; a missing, unreadable or
    /// unknown file counts as PRIRAVIK.
    /// </summary>
    public class ToolboxInstallTypeSettings : IToolboxInstallTypeSettings
    {
        public void WriteFlag(string s)
        {
            // Any existing file is removed first so the new keyword replaces it; a failed delete
            // is ignored and the write below still runs.
            DeleteFlag();
            File.WriteAllText(filePath, s);
            // Access rights are adjusted after every write, since the file is recreated each time.
            FileIOSecurity.AdjustReadWriteFile(filePath);
        }

        private void DeleteFlag()
        {
            try
            {
                if (File.Exists(filePath))
                    File.Delete(filePath);
            }
            catch (Exception)
            {
            }
        }

        private string fileContents
        {
            get {
                // With no file the result is empty, which the getter maps to PRIRAVIK.
                if (File.Exists(filePath))
                {
                    return File.ReadAllText(filePath);
                }
                return "";
            }
        }

        private string filePath
        {
            get
            {
                return Paths.SettingsPath + "\\ToolboxInstallType.cfg";
            }
        }

        ToolboxInstallType IToolboxInstallTypeSettings.InstallType
        {
            get
            {
                // Matching ignores case, so "pelvavio" reads as PELVAVIO; surrounding whitespace or a
                // newline is not trimmed and falls to the default.
                switch (fileContents.ToUpper())
                {
                    case "PRIRAVIK":
                        return ToolboxInstallType.PRIRAVIK;
                    case "PELVAVIO":
                        return ToolboxInstallType.PELVAVIO;
                    case "ALL":
                        return ToolboxInstallType.ALL;
                    default:
                        return ToolboxInstallType.PRIRAVIK;
                }
            }
            set
            {
                // Enum values outside these three write nothing and leave the file unchanged.
                switch (value)
                {
                    case ToolboxInstallType.ALL:
                        WriteFlag("ALL");
                        break;
                    case ToolboxInstallType.PRIRAVIK:
                        WriteFlag("PRIRAVIK");
                        break;
                    case ToolboxInstallType.PELVAVIO:
                        WriteFlag("PELVAVIO");
                        break;
                }
            }
        }
    }
}

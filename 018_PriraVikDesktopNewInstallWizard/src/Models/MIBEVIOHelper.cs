/*
 * Locates the MIBEVIO data folder for migration. DatabasePath first looks for
 * MIBEVIONonDefaultDBLocation.cfg under Program Files\PriraVik Customer Tools and returns its
 * trimmed contents as a custom folder. Otherwise it returns the CommonApplicationData tools folder
 * if that folder exists. It returns an empty string in every other case and on any error.
 * MetersPath builds on DatabasePath and throws when MIBEVIO is not found or meters.xml is absent.
 */
using System;
using System.IO;

namespace PriraVik.Desktop.NewInstallWizard.Models
{
    static class MIBEVIOHelper
    {
        static string MIBEVIOPathName = "\\PriraVik Customer Tools\\";
        static string NonDefaultName = "MIBEVIONonDefaultDBLocation.cfg";

        static string SettingsFileName = "settings.xml";
        static string AccountsFileName = "meters.xml";
        static string LTLAccountsFileName = "ltlaccounts.xml";
        static string BoxesFileName = "products.xml";
        static string AddressBookFileName = "Addressbook.xml";
        static string ThirdPartyAccountsFileName = "account_numbers.xml";
        static string IntegrationFileName = "integration.xml";
        /// <summary>
        /// The folder under CommonApplicationData, ending in a backslash, that DatabasePath falls
        /// back to.
        /// </summary>
        static string DefaultDesiredPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + MIBEVIOPathName;
        static string DefaultCustomPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + MIBEVIOPathName;
        /// <summary>
        /// The full path of the config file, e.g. the Program Files folder + \PriraVik Customer
        /// Tools\MIBEVIONonDefaultDBLocation.cfg.
        /// </summary>
        static string CustomPath = DefaultCustomPath + NonDefaultName;

        #region Methods

        internal static string DatabasePath()
        {
            try
            {
                if (File.Exists(CustomPath))
                {
                    using (StreamReader sr = new StreamReader(CustomPath))
                    {
                        // The file content is returned as the path, with surrounding whitespace
                        // and newlines trimmed.
                        string fileData = sr.ReadToEnd().Trim();
                        // If the config file exists but is blank, control skips the else-if and
                        // the method returns an empty string, even when the default folder exists.
                        if (!string.IsNullOrWhiteSpace(fileData))
                            return fileData;
                    }
                }
                else if (Directory.Exists(DefaultDesiredPath))
                {
                    return DefaultDesiredPath;
                }
            }
            catch (Exception)
            {
            }
            return string.Empty;
        }

        internal static string MetersPath
        {
            get
            {
                string AppDataFolder = DatabasePath();
                if(string.IsNullOrEmpty(AppDataFolder)){
                    throw new Exception("MIBEVIO not installed.");
                }
                AppDataFolder += @"\meters.xml";
                if (File.Exists(AppDataFolder))
                {
                    return AppDataFolder.Replace("\\\\", "\\");
                }

                throw new Exception("MIBEVIO meters.xml not present");
            }
        }

        /// <summary>
        /// File.Exists returns false for null, empty or missing paths, so this is false in all of
        /// those cases.
        /// </summary>
        internal static bool IsFilePathValid(string filePath)
        {
            if (File.Exists(filePath))
            {
                return true;
            }
            return false;
        }

        #endregion Methods
    }
}

/*
 * Locates the data folder of a separate MIBEVIO installation and its meters.xml file. DatabasePath
 * prefers a folder named inside a location file under Program Files. Otherwise it falls back to a
 * fixed folder under the common application data folder, and returns an empty string when neither
 * applies. MetersPath builds on it and throws when the folder or the file is missing.
 */
using System;
using System.IO;

namespace PELVAVIO.NewInstall.GUI.Models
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

        static string DefaultDesiredPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + MIBEVIOPathName;
        static string DefaultCustomPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + MIBEVIOPathName;

        /// <summary>
        /// Static fields initialize in textual order, so DefaultCustomPath must stay above this
        /// line; moved below it would still be null here, and CustomPath would become just the file
        /// name.
        /// </summary>
        static string CustomPath = DefaultCustomPath + NonDefaultName;

        internal static string DatabasePath()
        {
            try
            {
                // When the location file exists but is blank, the default folder is not tried and
                // the result is empty; any I/O exception also yields empty.
                if (File.Exists(CustomPath))
                {
                    // The second argument lets the reader detect the encoding from a byte order
                    // mark.
                    using (StreamReader sr = new StreamReader(CustomPath, true))
                    {
                        var s = sr.ReadToEnd().Trim();
                        // The file content is returned with surrounding whitespace and newlines trimmed.
                        if (!string.IsNullOrWhiteSpace(s))
                            return s;
                    }
                }
                else if (Directory.Exists(DefaultDesiredPath))
                    return DefaultDesiredPath;
            }
            catch (Exception ex)
            {

            }

            return string.Empty;
        }

        /// <summary>
        /// Throws instead of returning empty, so callers must catch when MIBEVIO is absent or
        /// meters.xml is missing.
        /// </summary>
        internal static string MetersPath
        {
            get
            {
                var path = DatabasePath();

                if (string.IsNullOrEmpty(path))
                    throw new Exception("MIBEVIO not installed.");
                else
                {
                    // DefaultDesiredPath already ends in a backslash, so appending another doubles
                    // it; the Replace below collapses that, turning ...\Customer Tools\\meters.xml
                    // into ...\Customer Tools\meters.xml.
                    path = path + "\\" + AccountsFileName;

                    if (File.Exists(path))
                        return path.Replace("\\\\", "\\");
                    else
                        throw new Exception("MIBEVIO meters.xml not present");
                }
            }
        }

        internal static bool IsFilePathValid(string filePath)
        {
            if (File.Exists(filePath))
                return true;
            else
                return false;
        }
    }
}

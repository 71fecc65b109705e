/*
 * Builds this module's folder paths under the application's settings folder and finds assembly
 * files on disk. The getters call one another, so the countries folder reads the location service
 * folder, which reads the settings folder. Reading the deepest path therefore checks and creates
 * each level in turn.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using PriraVik.Client.Infrastructure;
using PriraVik.BusinessObjects;

namespace PELVAVIO.Location.DataProvider
{
    /// <summary>
    /// Settings folder layout: settings\PELVAVIO\LocationService\Countries. Each getter creates its
    /// folder on demand, so reading a path can write to disk.
    /// </summary>
    public static class Paths
    {
        public static string SettingsPath
        {
            get
            {
                string path = Path.Combine(PriraVik.Client.Infrastructure.Paths.SettingsPath, "PELVAVIO"); ;
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }
        static string _ModuleInstallPath = "";
        /// <summary>
        /// Falls back to the location service folder while the stored value is empty. Once filled,
        /// the value stays fixed until it is assigned again. Assigning an empty string makes the
        /// next read fall back again.
        /// </summary>
        internal static string ModuleInstallPath
        {
            get
            {
                //if blank try to load it before giving up
                if (_ModuleInstallPath.Length == 0)
                {
                    _ModuleInstallPath = LocationServiceDirectory;
                }
                return Paths._ModuleInstallPath;
            }
            set { Paths._ModuleInstallPath = value; }
        }

        public static string LocationServiceDirectory
        {
            get
            {
                string path = Path.Combine(SettingsPath, "LocationService");
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }
        public static string LocationServiceCountriesDirectory
        {
            get
            {
                string path = Path.Combine(LocationServiceDirectory, "Countries");
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }

        public static string GetTypeFilePath(Type type)
        {
            return type.Assembly.Location;
        }
        public static string GetTypeFolderPath(Type type)
        {
            // Appends a backslash so a file name can be joined directly. For example, an assembly
            // at C:\App\m.dll gives C:\App\.
            return Path.GetDirectoryName(GetTypeFilePath(type)) + "\\";
        }

        /// <summary>
        /// Set once, from the application's seed database path, when the class is first used. The
        /// file name starts empty until something assigns it.
        /// </summary>
        public static string CityGetFileLookupPath = PriraVik.Client.Infrastructure.Paths.DatabaseSEEDPath;
        public static string CityGetFileName = string.Empty;
    }
}

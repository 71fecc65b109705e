/*
 * Builds the location provider's folder paths under the infrastructure settings path and creates
 * each folder whenever its property is read. SettingsPath is a "PELVAVIO" subfolder,
 * LocationServiceDirectory sits under it and LocationServiceCountriesDirectory under that, so
 * reading the deepest one makes sure all three exist. ModuleInstallPath falls back to
 * LocationServiceDirectory until it is given another value.
 */
using System;
using System.IO;
using PriraVik.Client.Infrastructure;
using System.Reflection;

namespace PELVAVIO.Location.DataProvider.Models
{
    public static class Paths
    {
        // Install Paths

        /// <summary>
        /// Location provider Paths
        /// </summary>
        public static string SettingsPath
        {
            get
            {
                // Piggyback on the infrastructure settings path

                string path = System.IO.Path.Combine(PriraVik.Client.Infrastructure.Paths.SettingsPath, "PELVAVIO");
                // Every read checks the disk and, if needed, creates the folder;
                // Directory.CreateDirectory also creates any missing parent folders.
                if (!System.IO.Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }

        }
       


        /// <summary>
        /// An empty string means unset. The first read stores LocationServiceDirectory, and
        /// assigning "" makes the next read fall back again.
        /// </summary>
        internal static string ModuleInstallPath
        {
            get
            {
                if (_ModuleInstallPath.Length == 0)
                    _ModuleInstallPath = LocationServiceDirectory;

                return _ModuleInstallPath;
            }
            set
            {
                _ModuleInstallPath = value;
            }
        }
        private static string _ModuleInstallPath = "";

        /// <summary>
        /// Location to Save country compressed data files
        /// </summary>
        public static string LocationServiceDirectory
        {
            get
            {
                string path = System.IO.Path.Combine(SettingsPath, "LocationService");
                if (!System.IO.Directory.Exists(path))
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
                // Reading this goes through LocationServiceDirectory and SettingsPath, so all
                // three folders are checked or created on each read.
                string path = System.IO.Path.Combine(LocationServiceDirectory, "Countries");
                if (!System.IO.Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }

        }






        /// <summary>
        /// Returns the file location of the assembly that defines the given type.
        /// </summary>
        public static string GetTypeFilePath(Type type)
        {
            return type.Assembly.Location;

        }
        /// <summary>
        /// Appends a trailing backslash to the assembly's folder so callers can add a file name
        /// directly.
        /// </summary>
        public static string GetTypeFolderPath(Type type)
        {
            return Path.GetDirectoryName(Paths.GetTypeFilePath(type)) + @"\";
        }


        /// <summary>
        /// This is the path of the GetCity executable
        /// </summary>
        public static string CityGetFileLookupPath = PriraVik.Client.Infrastructure.Paths.DatabaseSEEDPath;

        /// <summary>
        /// Starts empty; nothing in this class assigns it.
        /// </summary>
        public static string CityGetFileName = string.Empty;
    }
}

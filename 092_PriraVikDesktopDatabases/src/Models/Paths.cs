using System;
using System.IO;

namespace PriraVik.Desktop.Databases.Models
{
    /// <summary>
    /// basic helper class to supply commonly used paths
    /// </summary>
    public class Paths
    {
        /// <summary>
        /// Provides the common application data folder shared by all users.
        /// </summary>
        public static string ApplicationDataPath
        {
           get
            {
                return System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            }
        }

        /// <summary>
        /// A specific folder within the Application data path for the settings.
        /// </summary>
        public static string SettingsPath
        {
            get
            {
                // The folder is created on first read, so callers can write into the returned path
                // straight away.
                string settingPath = ApplicationDataPath + @"\PriraVikClient\";

                if (!Directory.Exists(settingPath))
                {
                    
                    Directory.CreateDirectory(settingPath);
                }

                return settingPath;
            }
        }
    }
}

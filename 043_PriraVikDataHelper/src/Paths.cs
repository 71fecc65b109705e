/*
 * Works out where the application keeps its settings and creates the folders as needed.
 * ApplicationDataPath reads a SettingsPath.cfg that holds a folder path. It tries the toolbox
 * folder under Program Files, then the x86 Program Files, then the current working directory, and
 * otherwise falls back to CommonApplicationData. SettingsPath adds a client subfolder under that,
 * and TempAssembliesPath one more below. Every access repeats the file reads and existence checks.
 */
using System;
using System.IO;
namespace PriraVik.DataHelper
{
    public static class Paths
    {
        /// <summary>
        /// SettingsPath
        /// </summary>
        public static string SettingsPath
        {
            get 
            {
                // The result always ends with a directory separator, so callers append names
                // directly, as TempAssembliesPath does.
                string path = ApplicationDataPath + System.IO.Path.DirectorySeparatorChar + "PriraVik Client"+ System.IO.Path.DirectorySeparatorChar;
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }
                return path;
            }
        }
        public static string TempAssembliesPath
        {
            get
            {
                string path = SettingsPath + "TempAssemblies" + System.IO.Path.DirectorySeparatorChar;
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }
        //ApplicationDataPath
        public static string ApplicationDataPath
        {
            get
            {
                string settingsFile = "SettingsPath.cfg";
                try
                {
                    string programFilesPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) + "\\PriraVikToolbox\\" + settingsFile;
                    if (File.Exists(programFilesPath))
                    {
                        string settingsPath = System.IO.File.ReadAllText(programFilesPath);
                        // Line breaks are removed and whitespace trimmed, so a file holding
                        // "C:\Settings" followed by a line break yields "C:\Settings". That folder
                        // is created if it is missing.
                        settingsPath = settingsPath.Replace("\n", "").Replace("\r", "").Trim();
                        if (!System.IO.Directory.Exists(settingsPath))
                        {
                            System.IO.Directory.CreateDirectory(settingsPath);
                        }
                        return settingsPath;
                    }
                }
                catch (Exception)
                {
                }
                // A failure at the first location, such as an unreadable file or a folder that
                // can't be created, is ignored and the next location is tried.
                try
                {
                    string x86Path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFilesX86) + "\\PriraVikToolbox\\" + settingsFile;
                    if (File.Exists(x86Path))
                    {
                        string settingsPath = System.IO.File.ReadAllText(x86Path);
                        settingsPath = settingsPath.Replace("\n", "").Replace("\r", "").Trim();
                        if (!System.IO.Directory.Exists(settingsPath))
                        {
                            System.IO.Directory.CreateDirectory(settingsPath);
                        }
                        return settingsPath;
                    }
                }
                catch (Exception)
                {
                }
                // This name is relative, so it is resolved against the current working directory.
                // Unlike the two locations above, errors here are not caught and reach the caller.
                string path = "SettingsPath.cfg";
                if (File.Exists(path))
                {
                    string settingsPath = System.IO.File.ReadAllText(path);
                    settingsPath = settingsPath.Replace("\n", "").Replace("\r", "").Trim();
                    if (!System.IO.Directory.Exists(settingsPath))
                    {
                        System.IO.Directory.CreateDirectory(settingsPath);
                    }
                    return settingsPath;
                }
                else
                {
                    // The fallback folder is returned without a trailing separator and is not
                    // created here.
                    return System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
                }
            }
        }
    }
}

/*
 * Reports whether SQL Server LocalDB is installed by reading its version keys under
 * HKEY_LOCAL_MACHINE.
 */
using Microsoft.Win32;
using System;

namespace PELVAVIO.NewInstall.GUI.Models
{
    public static class SQLLocalDBInstalled
    {
        /// <summary>
        /// Recomputed on every read. It checks the 15.0, 14.0, 13.0 and 12.0 version keys in that
        /// order and returns true at the first whose ParentInstance value equals the matching
        /// expected instance name. It returns false if none match.
        /// </summary>
        public static bool IsInstalled
        {
            get
            {
                const string keyPath2012 = @"SOFTWARE\Microsoft\Microsoft SQL Server Local DB\Installed Versions\12.0";
                const string keyPath2014 = @"SOFTWARE\Microsoft\Microsoft SQL Server Local DB\Installed Versions\13.0";
                const string keyPath2016 = @"SOFTWARE\Microsoft\Microsoft SQL Server Local DB\Installed Versions\14.0";
                const string keyPath2017 = @"SOFTWARE\Microsoft\Microsoft SQL Server Local DB\Installed Versions\15.0";
                const string key2012Result = "MSSQL12E.LOCALDB";
                const string key2014Result = "MSSQL13E.LOCALDB";
                const string key2016Result = "MSSQL14E.LOCALDB";
                const string key2017Result = "MSSQL15E.LOCALDB";
                if (CheckKey(keyPath2017) == key2017Result) return true;
                if (CheckKey(keyPath2016) == key2016Result) return true;
                if (CheckKey(keyPath2014) == key2014Result) return true;
                if (CheckKey(keyPath2012) == key2012Result) return true;
                return false;
            }
        }

        /// <summary>
        /// Returns the ParentInstance string of the key at path. It returns an empty string when
        /// the key is absent, when the value is missing, or when any exception is thrown while
        /// opening or reading it.
        /// </summary>
        private static string CheckKey(string path)
        {
            {
                try
                {
                    RegistryKey rk = Registry.LocalMachine.OpenSubKey(path);

                    if (rk == null) return "";
                    string result = rk.GetValue("ParentInstance", "").ToString();
                    rk.Close();
                    return result;
                }
                catch (Exception)
                {
                }
            }
            return "";
        }
    }
}

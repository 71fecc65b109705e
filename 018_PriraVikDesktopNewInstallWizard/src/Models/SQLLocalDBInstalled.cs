/*
 * Detects SQL Server LocalDB from registry keys under HKEY_LOCAL_MACHINE. IsInstalled probes four
 * versioned keys through CheckKey and returns true at the first whose instance name matches.
 * Nothing is cached, so every read queries the registry again.
 */
using System;
using Microsoft.Win32;

namespace PriraVik.Desktop.NewInstallWizard.Models
{
    public static class SQLLocalDBInstalled
    {
        public static bool IsInstalled
        {
            get
            {
                var v12 = @"SOFTWARE\Microsoft\Microsoft SQL Server Local DB\Installed Versions\12.0";
                var v13 = @"SOFTWARE\Microsoft\Microsoft SQL Server Local DB\Installed Versions\13.0";
                var v14 = @"SOFTWARE\Microsoft\Microsoft SQL Server Local DB\Installed Versions\14.0";
                var v15 = @"SOFTWARE\Microsoft\Microsoft SQL Server Local DB\Installed Versions\15.0";

                var V12MSSQL = "MSSQL12E.LOCALDB";
                var V13MSSQL = "MSSQL13E.LOCALDB";
                var V14MSSQL = "MSSQL14E.LOCALDB";
                var V15MSSQL = "MSSQL15E.LOCALDB";

                // Checks newest first. For example, if only 13.0 exists, 15.0 and 14.0 return "",
                // and the 13.0 check returns true.
                if (CheckKey(v15) == V15MSSQL) return true; 
                if (CheckKey(v14) == V14MSSQL) return true; 
                if (CheckKey(v13) == V13MSSQL) return true; 
                if (CheckKey(v12) == V12MSSQL) return true;

                return false;
            }
        }

        /// <summary>
        /// Returns the key's ParentInstance value, or "" when the value is absent or any step
        /// throws.
        /// </summary>
        private static string CheckKey(string path)
        {
            try
            {
                // A missing key gives null, so the next line throws and the catch returns "".
                var key = Registry.LocalMachine.OpenSubKey(path);
                var parentInstance = key.GetValue("ParentInstance", "").ToString();
                key.Close();
                return parentInstance;
            }
            catch (Exception)
            {
            }
            return "";
        }
    }
}

/*
 * Lists ODBC data source names by reading the value names of the ODBC Data Sources registry key
 * under the local machine hive. Nothing is cached, so each read of DSNList reopens the key and
 * builds a new list.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;

namespace PriraVik.DataHelper.ImportSource
{
    public static class DSNHelper
    {
        public static List<string> DSNList 
        {
            get
            {
                List<string> listDSNs = new List<string>();  

                try
                {
                    Microsoft.Win32.RegistryKey systemDSNs = Microsoft.Win32.Registry.LocalMachine;
                    Microsoft.Win32.RegistryKey subKey = systemDSNs.OpenSubKey("SOFTWARE\\" + "\\ODBC\\" + "\\ODBC.INI\\" + "\\ODBC Data Sources");
                    // Retrieve a string array of all the ODBC DSNs available
                    foreach ( string DSNValue in subKey.GetValueNames() )
                    {
                        listDSNs.Add(DSNValue); 
                    }
                    subKey.Close(); 
                    subKey = null; 
                    systemDSNs.Close();
                    systemDSNs = null; 
                }
                catch (Exception)
                {
                    // Fail mosey on 
                }
                
                // Any exception is swallowed and the list built so far is returned, so callers get
                // an empty or partial list instead of an error. One such case is a missing key,
                // where OpenSubKey returns null and GetValueNames then throws.
                return listDSNs;
            }
        }

    }
}

/*
 * Lists the ODBC data source names registered for the whole machine. Also defines the counter that
 * the import classes use to rename repeated column headers.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace PriraVik.DataHelper.ImportSource
{
    public static class DSNHelper
    {
        /// <summary>
        /// Each value name under the key is one data source. If the key is absent or unreadable,
        /// the exception is swallowed and an empty list comes back.
        /// </summary>
        public static List<string> DSNList
        {
            get
            {
                List<string> output = new List<string>();
                try
                {
                    RegistryKey localKey = Registry.LocalMachine;
                    RegistryKey dsnKey = localKey.OpenSubKey(@"SOFTWARE\ODBC\ODBC.INI\ODBC Data Sources");
                    string[] dataSourceNames = dsnKey.GetValueNames();
                    foreach (string s in dataSourceNames)
                    {
                        output.Add(s);
                    }
                    dsnKey.Close();
                    dsnKey = null;
                    localKey.Close();
                    localKey = null;
                }
                catch (Exception)
                {
                    
                }
                return output;
            }
        }
    }

    [Serializable]
    public class DuplicateColumns
    {
        public string ColumnName { get; set; }
        public int Count { get; set; }
        /// <summary>
        /// Count starts at 1 for the first occurrence. The importers increase it before naming a
        /// repeat, so a second Id becomes Id2.
        /// </summary>
        public DuplicateColumns(string sCol = "")
        {
            ColumnName = sCol;
            Count = 1;
        }
    }
}

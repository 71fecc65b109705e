/*
 * Builds OLE DB connection strings for Excel workbooks and lists the table names a workbook
 * exposes. xls9x_2003 selects the Jet 4.0 provider with Excel 8.0. Every other version selects ACE
 * 12.0 with Excel 12.0 and HDR=Yes.
 */
using System;
using System.Linq;

using System.Data; 

using System.Data.Odbc;
using System.Data.OleDb;
using System.Collections;

namespace PriraVik.DataHelper.ImportSource
{
    public static class ExcelHelper
    {
        public static string[] GetWorkSheetNames(string sFileName, ExcelVersion version)
        {
            string[] sSheets = new string[0]; 

            try
            {
                string strConn = GetConnectionString(sFileName, version);
                OleDbConnection cnn = new OleDbConnection(strConn);
                cnn.Open();

                // The Tables schema has one row per table the provider exposes, and the names are
                // returned unfiltered.
                DataTable tbls = cnn.GetSchema("Tables");
                
                cnn.Close();

                ArrayList sSheetsList = new ArrayList(); 

                foreach (DataRow iRow in tbls.Rows)
                {
                    // Rows whose TABLE_NAME cannot be read are skipped.
                    try
                    {
                        sSheetsList.Add(iRow["TABLE_NAME"].ToString());
                    }
                    catch (Exception ) 
                    {
                    }
                }
                // When no names are found, an empty array is returned, not null.
                if ( sSheetsList.Count > 0 )
                {
                    sSheets = (string[])sSheetsList.ToArray(typeof(string)); 
                }
            }
            catch (Exception ex1)
            {
                Exception newEx = new Exception("Error opening XLS document: " + ex1.Message.ToString()); 
                throw newEx; 
            } 
          
            return sSheets; 
        }

        /// <summary>
        /// The path is trimmed and inserted as is, and a null path throws. IMEX=1 asks the provider
        /// to read mixed-type columns as text.
        /// </summary>
        public static string GetConnectionString(string strFile, ExcelVersion version)
        {
            if ( version== ExcelVersion.xls9x_2003)
            {
                return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source="
                  + strFile.Trim() + ";"
                  + "Extended Properties='Excel 8.0;"
                  + "IMEX=1'";
            }
            else
            {
                return "Provider=Microsoft.ACE.OLEDB.12.0;Data Source="
                  + strFile.Trim() + ";"
                  + "Extended Properties='Excel 12.0;"
                  + "IMEX=1;HDR=Yes;';";
            }
        }

    }
}

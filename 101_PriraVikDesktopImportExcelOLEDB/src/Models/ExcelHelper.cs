using System;
using System.Linq;
using System.Collections;
using System.Data.OleDb;
using System.Data;

namespace PriraVik.Desktop.Import.ExcelOLEDB.Models
{
    public static class ExcelHelper
    {
        #region ------------------- Excel Objects Helpers --------------------

        /// <summary>
        /// Returs a list of worksheets from current excel workbook.
        /// </summary>
        /// <param name="sFileName">excel workbook physical path and name</param>
        /// <param name="version">excel version</param>
        /// <returns></returns>
        public static string[] GetWorkSheetNames(string sFileName, ExcelVersion version)
        {
            string[] arTableNames = new String[0];

            try
            {
                // build a connection based on current file and version
                string strCn = GetConnectionString(sFileName, version);

                // get connection
                OleDbConnection oCon = new OleDbConnection(strCn);
                oCon.Open();

                // get all tables from the connection(worksheets)
                System.Data.DataTable schemaTable = oCon.GetSchema("Tables");
                // Closing here is possible because the schema table is already filled in memory
                // before its rows are read.
                oCon.Close();

                // add tables to an array
                ArrayList arWorkSheetNames = new ArrayList();
                foreach(DataRow dr in schemaTable.Rows)
                {
                    // A row whose name cannot be read is skipped so that it does not fail the
                    // whole list.
                    try
                    {
                        // add table name to the collection
                        arWorkSheetNames.Add(dr["TABLE_NAME"].ToString());
                    }
                    catch(Exception) { }
                }

                // if tables where read
                if(arWorkSheetNames.Count > 0)
                {
                    // convert the table names to string array
                    arTableNames = ((string[])arWorkSheetNames.ToArray(typeof(string)));
                }
            }
            catch(Exception e)
            {
                // cannot connect to excel database
                Exception Err = new Exception("Error opening XLS document: " + e.Message.ToString());
                // Any failure to open or read the workbook is rethrown as a plain Exception that
                // keeps only the message text.
                throw Err;
            }

            return (arTableNames);
        }

        /// <summary>
        /// Returns an actual connection string based on excel workbook name and version selected.
        /// </summary>
        /// <param name="strFile"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        public static string GetConnectionString(string strFile, ExcelVersion version)
        {
            // IMEX=1 makes the provider read mixed-type columns as text. Only the new-format
            // string adds HDR=Yes, which treats the first row as column names.
            if(version == ExcelVersion.xls9x_2003)
            {
                return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strFile.Trim() + ";Extended Properties='Excel 8.0;IMEX=1'";
            }
            else
            {
                return "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + strFile.Trim() + ";Extended Properties='Excel 12.0;IMEX=1;HDR=Yes;';";
            }
        }

        #endregion

    }
}

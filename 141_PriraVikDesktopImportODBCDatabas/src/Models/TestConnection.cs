/*
 * Tries a connection string by opening it and reading the ODBC table schema, then reports the
 * outcome as text instead of throwing.
 */
using System;
using System.Data.Odbc;

namespace PriraVik.Desktop.Import.ODBCDatabase.Models
{
    /// <summary>
    /// Test Connection String
    /// </summary>
    public static class TestConnection
    {
        /// <summary>
        /// Test a Connection String
        /// </summary>
        /// <param name="connectionString">Test a Connection String</param>
        /// <returns></returns>
        public static string Test(string connectionString)
        {
            var ret = "SUCCESS";
            try
            {
                // The outer catch covers errors raised while creating or disposing the connection,
                // such as a malformed connection string.
                using (var connection = new OdbcConnection(connectionString))
                {
                    try
                    {
                        connection.Open();
                        var dtbl = connection.GetSchema(OdbcMetaDataCollectionNames.Tables);
                        // Gives e.g. "SUCCESS: 12 tables found."; any failure inside gives "Error:
                        // " plus the message.
                        ret = "SUCCESS: " + dtbl.Rows.Count + " tables found.";
                        connection.Close();
                    }
                    catch (Exception ex)
                    {
                        ret = "Error: " + ex.Message.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                ret = "Error: " + ex.Message.ToString();
            }
            return ret;
        }
    }
}

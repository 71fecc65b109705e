/*
 * Tries a connection string by opening a connection and counting its tables that are not views,
 * and reports the outcome as status text rather than an exception.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace PriraVik.Desktop.Import.SQL.Models
{
    public static class TestConnection
    {
        /// <summary>
        /// Test database connect to MSSQL Serve using connection string, return results
        /// </summary>
        /// <param name="connectionString"></param>
        /// <returns></returns>
        public static string Test(string connectionString)
        {
            string result = "SUCCESS";
            try
            {
                using (SqlConnection conn = new SqlConnection(connectionString))
                {
                    try
                    {
                        conn.Open();
                        // Counts the rows of information_schema.tables whose type is not VIEW in
                        // the catalog the connection opens.
                        string sql = "select table_name from information_schema.tables where TABLE_TYPE <> 'VIEW'";
                        DataSet ds = new DataSet();
                        SqlDataAdapter da = new SqlDataAdapter(sql, conn);
                        da.Fill(ds);

                        result = "SUCCESS: " + ds.Tables[0].Rows.Count.ToString() + " tables found.";

                        conn.Close();
                    }
                    catch (Exception ex3)
                    {
                        // Open and query failures land here. The outer catch handles errors raised
                        // while constructing the connection, such as a malformed connection
                        // string, so both cases return "Error: " followed by the message.
                        result = "Error: " + ex3.Message.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                result = "Error: " + ex.Message.ToString();
            }

            return result;
        }
    }
}

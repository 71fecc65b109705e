/*
 * Tries a connection string and reports the outcome as text instead of throwing. It opens the
 * connection, counts the information_schema tables whose type is not VIEW, and returns "SUCCESS: n
 * tables found." or "Error: " followed by the exception message.
 */
using System;
using System.Data;
using MySql.Data.MySqlClient;
namespace PriraVik.Desktop.Import.MySQL.Models
{
    public static class TestConnection
    {
        public static string Test(string connectionString)
        {
            string sReturn = "SUCCESS";
            try
            {
                using (MySqlConnection conConnect = new MySqlConnection(connectionString))
                {
                    try
                    {
                        conConnect.Open();
                        string sql = "select table_name from information_schema.tables where TABLE_TYPE <> 'VIEW'";
                        DataSet DataSetToFill = new DataSet();
                        MySqlDataAdapter DataAdapterToCommand = new MySqlDataAdapter(sql, conConnect);
                        DataAdapterToCommand.Fill(DataSetToFill);
                        // Rows of type SYSTEM VIEW are counted too; for example, 42 rows gives
                        // "SUCCESS: 42 tables found."
                        sReturn = "SUCCESS: " + DataSetToFill.Tables[0].Rows.Count + " tables found.";
                        conConnect.Close();
                    }
                    catch (Exception ex)
                    {
                        sReturn = "Error: " + ex.Message.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                // The outer catch handles failures outside the inner try, such as an exception
                // from the MySqlConnection constructor itself.
                sReturn = "Error: " + ex.Message.ToString();
            }
            return sReturn;
        }
    }
}

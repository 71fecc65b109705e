/*
 * Checks a connection string by opening it and counting the non-view rows in
 * information_schema.tables, and returns text instead of throwing. A file with three tables gives
 * "SUCCESS: 3 tables found.", and any failure gives "Error: " followed by the exception message.
 */
using System.Data;
using System.Data.SqlServerCe;

namespace PriraVik.Desktop.Import.SQLCompact.Models
{
    public static class TestConnection
    {
        public static string Test(string connectionString)
        {
            string testMessage = "SUCCESS";

            try
            {
                // The outer catch takes failures outside the inner try, such as while constructing
                // or disposing the connection; both catches produce the same Error: form.
                using (SqlCeConnection Connection = new SqlCeConnection(connectionString))
                {
                    try
                    {
                        Connection.Open();
                        string sql = "select table_name from information_schema.tables where TABLE_TYPE <> 'VIEW'";

                        DataSet ds = new DataSet();
                        SqlCeDataAdapter adapter = new SqlCeDataAdapter(sql, Connection);
                        adapter.Fill(ds);

                        testMessage = "SUCCESS: " + ds.Tables[0].Rows.Count + " tables found.";
                        Connection.Close();
                    }
                    catch (System.Exception sqlex)
                    {
                        testMessage = "Error: " + sqlex.Message.ToString();
                    }
                }
            }
            catch (System.Exception ex)
            {
                testMessage = "Error: " + ex.Message.ToString();
            }
            return testMessage;
        }
    }
}

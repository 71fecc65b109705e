/*
 * Static MySQL helpers that each open their own connection from a connection string, run one
 * statement and close the connection again. GetTables lists tables from information_schema through
 * GetRecords, then drops system views and performance_schema. GetColumns reads column metadata
 * from a query that returns no rows, and RunNonQuery executes a statement and ignores its result.
 * An error raised while a statement runs is held until the connection is closed and then rethrown.
 * GetTables and GetColumns wrap errors in an Exception whose message says what was being looked
 * up.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MySql.Data.MySqlClient;

namespace PriraVik.Desktop.Import.MySQL.Models
{
    public static class MySQLHelper
    {

        public static List<DatabaseTable> GetTables(string connectionString)
        {
            List<DatabaseTable> dbTables = new List<DatabaseTable>();
            try
            {
                DataTable dt = new DataTable();
                Exception myException = null;
                // Selects name, type and schema across every schema the user can see. No catalog
                // column is selected, so Catalog stays empty below.
                string sql = "select table_name, table_type, Table_Schema from information_schema.tables";
                try
                {
                    dt = GetRecords(sql, connectionString);
                }
                catch (Exception e)
                {
                    myException = e;
                }

                // The same exception object is passed on to the outer catch, which adds the
                // message prefix.
                if (myException != null)
                {
                    throw myException;
                }
                if (dt != null)
                {
                    DatabaseTable dbTable;
                    foreach (DataRow dr in dt.Rows)
                    {
                        dbTable = new DatabaseTable();
                        // DataTable column lookup ignores case, so "Table_Type" matches the
                        // selected table_type. A DBNull value is not null and passes the inner
                        // check, and Field<string> then returns null.
                        if (dt.Columns.Contains("Table_Type"))
                        {
                            if (dr["Table_Type"] != null)
                            {
                                dbTable.Type = dr.Field<string>("Table_Type");
                            }
                        }
                        if (dt.Columns.Contains("Table_Name"))
                        {
                            if (dr["Table_Name"] != null)
                            {
                                dbTable.Name = dr.Field<string>("Table_Name");
                            }
                        }
                        if (dt.Columns.Contains("Table_Schema"))
                        {
                            if (dr["Table_Schema"] != null)
                            {
                                dbTable.Schema = dr.Field<string>("Table_Schema");
                            }
                        }
                        if (dt.Columns.Contains("Table_Cat"))
                        {
                            if (dr["Table_Cat"] != null)
                            {
                                dbTable.Catalog = dr.Field<string>("Table_Cat");
                            }
                        }

                        // Drops rows of type SYSTEM VIEW, which MySQL uses for information_schema
                        // tables, and every row in performance_schema; base tables and user views
                        // pass.
                        if (dbTable.Type != "SYSTEM VIEW" && dbTable.Schema != "performance_schema")
                        {
                            dbTables.Add(dbTable);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a connection error from GetRecords, is rethrown with this
                // prefix and the original as InnerException.
                throw new Exception("Error looking up table list: " + ex.Message, ex);
            }
            return dbTables;
        }

        /// <summary>
        /// Opens the connection outside the try, so a failure to open escapes at once. A fill
        /// failure is held, the connection is closed, and the same exception is rethrown. Fill
        /// names its table "data", and the first table in the set is returned.
        /// </summary>
        public static DataTable GetRecords(string sql, string connectionString)
        {
            DataSet dsReturn = new DataSet();
            Exception myException = null;
            DataTable dtReturn = new DataTable();
            using (MySqlConnection con = new MySqlConnection(connectionString))
            {
                con.Open();
                try
                {
                    MySqlDataAdapter da = new MySqlDataAdapter(sql, con);
                    da.Fill(dsReturn, "data");
                    da = null;
                }
                catch (Exception ex)
                {
                    myException = ex;
                }
                con.Close();
            }
            if (myException != null)
            {
                throw myException;
            }
            return dsReturn.Tables[0];

        }
        /// <summary>
        /// Runs SELECT * with the always-false condition 1=0 so that no rows come back, then reads
        /// the reader's schema table, one row per column in query order. Each row supplies
        /// ColumnName, DataType and ColumnSize. Errors are held until the connection closes, then
        /// wrapped with the table name in the message.
        /// </summary>
        public static List<DatabaseColumn> GetColumns(string tableName, string connectionString)
        {
            List<DatabaseColumn> dbColumns = new List<DatabaseColumn>();
            try
            {
                Exception myException = null;
                DataTable dt = new DataTable();

                using (MySqlConnection con = new MySqlConnection(connectionString))
                {
                    con.Open();
                    try
                    {
                        MySqlCommand cmd = new MySqlCommand();
                        // The name is spliced into the SQL text, since identifiers cannot be
                        // passed as parameters, so QuoteIdentifier quotes it first.
                        cmd.CommandText = "select * from " + QuoteIdentifier(tableName) + " where 1=0";
                        cmd.CommandType = System.Data.CommandType.Text;
                        cmd.Connection = con;
                        MySqlDataReader Reader = cmd.ExecuteReader();
                        dt = Reader.GetSchemaTable();
                        cmd = null;
                        Reader = null;
                    }
                    catch (Exception ex)
                    {
                        myException = ex;
                    }
                    con.Close();
                }
                if (myException != null)
                {
                    throw myException;
                }
                DatabaseColumn dbColumn;
                foreach (DataRow dr in dt.Rows)
                {
                    dbColumn = new DatabaseColumn();
                    dbColumn.ColumnName = dr["ColumnName"].ToString();
                    dbColumn.DataType = dr.Field<Type>("DataType");
                    // Field<int> throws if ColumnSize is DBNull, and the outer catch wraps that
                    // error as well.
                    dbColumn.Size = dr.Field<System.Int32>("ColumnSize");
                    dbColumns.Add(dbColumn);
                }
                dt = null;
            }
            catch (Exception ex)
            {
                throw new Exception("Error looking up columns in table (" + tableName + "): " + ex.Message, ex);
            }
            return dbColumns;


        }

        /// <summary>
        /// Splits on dots and backtick-quotes each part, trimming spaces and outer backticks and
        /// doubling any backtick inside. Examples: "shop.orders" becomes `shop`.`orders`, "
        /// `orders` " becomes `orders`, and "a`b" becomes `a``b`. A null name gives an empty quoted
        /// name, which the server rejects.
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            if (name == null) { return "``"; }
            string[] parts = name.Split('.');
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = "`" + parts[i].Trim().Trim('`').Replace("`", "``") + "`";
            }
            return string.Join(".", parts);
        }

        /// <summary>
        /// Executes the statement with the same open, hold, close and rethrow order as GetRecords.
        /// The affected-row count is discarded, and errors are not wrapped.
        /// </summary>
        public static void RunNonQuery(string sql, string connectionString)
        {
            Exception myException = null;
            DataTable dtReturn = new DataTable();
            using (MySqlConnection con = new MySqlConnection(connectionString))
            {
                con.Open();
                try
                {
                    MySqlCommand cmd = new MySqlCommand(sql,con);
                    cmd.ExecuteNonQuery();
                    cmd = null;
                }
                catch (Exception ex)
                {
                    myException = ex;
                }
                con.Close();
            }
            if (myException != null)
            {
                throw myException;
            }

        }
    }
}

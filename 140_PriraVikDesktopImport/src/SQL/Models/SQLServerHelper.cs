/*
 * Runs SQL against SQL Server through a connection string. It can read a result set into a
 * DataTable, list tables, read a table's column layout, or execute a statement that returns no
 * rows. Each call opens its own connection and closes it before returning, so no connection is
 * shared between calls. Failures during query work are caught, the connection is closed, and the
 * same exception object is thrown again. GetTables and GetColumns also wrap failures in an
 * Exception whose message says what was being looked up.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Linq;

using PriraVik.Desktop.Import.SQL.Models;

namespace PriraVik.Desktop.Import.SQL.Models
{
    public static class SQLServerHelper
    {
        /// <summary>
        /// Get DatabaseTable Collection from a connection
        /// </summary>
        /// <param name="connectionString"></param>
        /// <returns></returns>
        public static List<DatabaseTable> GetTables(string connectionString)
        {
            List<DatabaseTable> tables = new List<DatabaseTable>();
            try
            {
                DataTable dt = new DataTable();
                Exception exception = null;
                string cmdText = "select table_name from information_schema.tables";

                // GetRecords errors are caught and thrown again unchanged, so the outer catch
                // below wraps each of them exactly once with the table-list message.
                try
                {
                    dt = GetRecords(cmdText, connectionString);
                }
                catch (Exception ex)
                {
                    exception = ex;
                }

                if (exception != null)
                {
                    throw exception;
                }

                if (dt != null)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        DatabaseTable dt1 = new DatabaseTable();

                        // Only one property per row is filled, because the else-if chain stops at
                        // the first column it finds. The query selects only table_name, and
                        // DataTable column lookups ignore case, so the Table_Name branch is taken.
                        // Each entry gets only its Name, and its other properties stay empty
                        // strings.
                        if (dt.Columns.Contains("Table_Type"))
                        {
                            if (dr["Table_Type"] != null)
                            {
                                dt1.Type = dr.Field<string>("Table_Type");
                            }
                        }
                        else if (dt.Columns.Contains("Table_Name"))
                        {
                            if (dr["Table_Name"] != null)
                            {
                                dt1.Name = dr.Field<string>("Table_Name");
                            }
                        }
                        else if (dt.Columns.Contains("Table_Schem"))
                        {
                            if (dr["Table_Schem"] != null)
                            {
                                dt1.Schema = dr.Field<string>("Table_Schem");
                            }
                        }
                        else if (dt.Columns.Contains("Table_Cat"))
                        {
                            if (dr["Table_Cat"] != null)
                            {
                                dt1.Catalog = dr.Field<string>("Table_Cat");
                            }
                        }
                        tables.Add(dt1);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, from connecting to reading rows, reaches the caller as a single
                // Exception with this prefix and the original exception as InnerException.
                throw new Exception("Error looking up table list: " + ex.Message, ex);
            }
            // The entries are sorted by Name before being returned.
            return tables.OrderBy(k => k.Name).ToList();
        }

        /// <summary>
        /// Get sql result set DataTable from sql text
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="connectionString"></param>
        /// <returns></returns>
        public static DataTable GetRecords(string sql, string connectionString)
        {
            DataSet ds = new DataSet();
            Exception exceptionCaught = null;
            DataTable dt = new DataTable();

            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                // Open sits outside the inner try, so a failed open propagates directly while the
                // using block still disposes the connection.
                conn.Open();
                try
                {
                    SqlDataAdapter dataAdapter = new SqlDataAdapter(sql, conn);

                    // Fill stores the result in a table named "data". If the SQL returns several
                    // result sets, only the first table of the set is returned below.
                    dataAdapter.Fill(ds, "data");
                    dataAdapter = null;
                }
                catch (Exception exception)
                {
                    exceptionCaught = exception;
                }
                conn.Close();
            }

            if (exceptionCaught != null)
            {
                // The error from Fill is thrown only after the connection has closed, and it is
                // the original exception object.
                throw exceptionCaught;
            }
            else
            {
                return ds.Tables[0];
            }
        }


        /// <summary>
        /// Get a list of column profiles from the table name
        /// </summary>
        /// <param name="tableName"></param>
        public static List<DatabaseColumn> GetColumns(string tableName, string connectionString)
        {
            List<DatabaseColumn> columns = new List<DatabaseColumn>();
            try
            {
                Exception exceptionCaught = null;
                DataTable dataTable = new DataTable();

                using (SqlConnection conn = new SqlConnection(connectionString))
                {
                    conn.Open();
                    try
                    {
                        SqlCommand sqlCommand = new SqlCommand();
                        SqlCommandBuilder commandBuilder = new SqlCommandBuilder();
                        // Each dot-separated part is stripped of surrounding brackets and quoted
                        // again. "dbo.Orders" and "[dbo].[Orders]" both become "[dbo].[Orders]",
                        // and QuoteIdentifier doubles any ']' inside a part.
                        string quotedTableName = string.Join(".", tableName.Split('.').Select(part => commandBuilder.QuoteIdentifier(part.Trim('[', ']'))));

                        // The condition 1=0 matches no rows, so the reader carries only the column
                        // layout, which GetSchemaTable turns into one row per column.
                        sqlCommand.CommandText = "select * from " + quotedTableName + " where 1=0";
                        sqlCommand.CommandType = CommandType.Text;
                        sqlCommand.Connection = conn;
                        SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                        dataTable = sqlDataReader.GetSchemaTable();
                        sqlCommand = null;
                        sqlDataReader = null;
                    }
                    catch (Exception exception)
                    {
                        exceptionCaught = exception;
                    }
                    conn.Close();
                }

                if (exceptionCaught != null)
                {
                    throw exceptionCaught;
                }
                else
                {
                    foreach (DataRow dr1 in dataTable.Rows)
                    {
                        DatabaseColumn tc1 = new DatabaseColumn();

                        // Each schema row supplies the column's name, its .NET type and its size;
                        // ColumnSize is read as an int.
                        tc1.ColumnName = dr1["ColumnName"].ToString();
                        tc1.DataType = dr1.Field<Type>("DataType");
                        tc1.Size = dr1.Field<int>("ColumnSize");

                        columns.Add(tc1);
                    }

                    dataTable = null;
                }
            }
            catch (Exception ex)
            {
                // The table name appears in the message as the caller passed it, before quoting.
                throw new Exception("Error looking up columns in table (" + tableName + "): " + ex.Message, ex);
            }

            return columns;
        }

        /// <summary>
        /// Runs a statement that returns no rows on its own connection. As in GetRecords, a failed
        /// open propagates directly, and an execution failure is thrown again after the connection
        /// closes.
        /// </summary>
        public static void RunNonQuery(string sql, string connectionString)
        {
            Exception exceptionCaught = null;
            DataTable dataTable = new DataTable();

            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                conn.Open();
                try
                {
                    SqlCommand sqlCommand = new SqlCommand(sql, conn);
                    sqlCommand.ExecuteNonQuery();
                    sqlCommand = null;
                }
                catch (Exception exception)
                {
                    exceptionCaught = exception;
                }
                conn.Close();
            }

            if (exceptionCaught != null)
            {
                throw exceptionCaught;
            }
        }
    }
}

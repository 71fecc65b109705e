/*
 * Runs SQL against a SQL Server Compact file and maps schema results into the DatabaseTable and
 * DatabaseColumn models. Each method opens its own connection from the given string, does one
 * piece of work, then closes and disposes it, so calls share no connection state. An error raised
 * during the work is held until the connection is closed and is then rethrown. GetTables and
 * GetColumns also wrap any failure in a new Exception whose message names the operation. GetTables
 * reads through GetRecords, while GetColumns and RunNonQuery use commands directly.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;

namespace PriraVik.Desktop.Import.SQLCompact.Models
{
    public static class SQLCEHelper
    {

        #region public methods

        /// <summary>
        /// Lists every row of information_schema.tables as a DatabaseTable, with no filter on table
        /// type; a database with no tables gives an empty list.
        /// </summary>
        public static List<DatabaseTable> GetTables(string connectionString)
        {
            List<DatabaseTable> tables = new List<DatabaseTable>();

            try
            {
                System.Data.DataTable dtSchema = new System.Data.DataTable();
                Exception exception = null;
                string sql = "select table_name from information_schema.tables";

                try
                {
                    dtSchema = GetRecords(sql, connectionString);
                }

                catch (Exception ex) //catch any error and hold it
                {
                    exception = ex;
                }
                //rethrow error if one occurred
                if (exception != null)
                {
                    // Rethrowing the held error sends it to the outer catch below.
                    throw exception;
                }

                if (dtSchema != null)
                {

                    DatabaseTable table;
                    foreach (System.Data.DataRow row in dtSchema.Rows)
                    {
                        table = new DatabaseTable();
                        //TableName will be that found in SQL Compact table records
                        if (dtSchema.Columns.Contains("Table_Type") && row["Table_Type"] != null)
                        {
                            table.Type = row.Field<string>("Table_Type");

                        }

                        if (dtSchema.Columns.Contains("Table_Name") && row["Table_Name"] != null)
                        {
                            table.Name = row.Field<string>("Table_Name");

                        }

                        if (dtSchema.Columns.Contains("Table_Schem") && row["Table_Schem"] != null)
                        {
                            table.Schema = row.Field<string>("Table_Schem");

                        }

                        if (dtSchema.Columns.Contains("Table_Cat") && row["Table_Cat"] != null)
                        {
                            table.Catalog = row.Field<string>("Table_Cat");

                        }


                        tables.Add(table);
                    }
                }
            }
            catch (Exception ex) //catch any error and hold it
            {
                // Any failure, from opening the connection to reading the rows, surfaces as one
                // Exception with this prefix, and the original is kept as InnerException.
                throw new Exception("Error looking up table list: " + ex.Message, ex);
            }
            return tables;
        }

        /// <summary>
        /// Fills a DataSet with the query's rows and returns its first table, named data. A failure
        /// in Open is thrown straight out, while a failure in Fill is held until the connection is
        /// closed and then rethrown unchanged.
        /// </summary>
        public static DataTable GetRecords(string sql, string connectionString)
        {
            DataSet ds = new DataSet();
            Exception exception = null;
            DataTable dataTable = new System.Data.DataTable();

            using (SqlCeConnection connection = new SqlCeConnection(connectionString))
            {
                connection.Open();
                try
                {
                    var adapter = new SqlCeDataAdapter(sql, connection);
                    adapter.Fill(ds, "data");
                    adapter = null;
                }

                catch (Exception ex) //catch any error and hold it
                {
                    exception = ex;
                }

                connection.Close();
            }
            //rethrow error if one occurred
            if (exception != null)
            {
                throw exception;
            }
            return ds.Tables[0];

        }

        /// <summary>
        /// Describes a table's columns without reading any rows: the where 1=0 query returns no
        /// data, yet the reader's schema table still lists each column's name, .NET type and size.
        /// </summary>
        public static List<DatabaseColumn> GetColumns(string tableName, string connectionString)
        {
            List<DatabaseColumn> columns = new List<DatabaseColumn>();

            try
            {
                Exception exception = null;
                System.Data.DataTable dtSchema = new System.Data.DataTable();
                //open connection to SQL Compact data file
                using (SqlCeConnection connection = new SqlCeConnection(connectionString))
                {
                    connection.Open();

                    try
                    {
                        SqlCeCommand selectCommand = new SqlCeCommand();
                        // The name is bracket-quoted with each ] doubled, so Order]s becomes
                        // [Order]]s]; a null name gives [].
                        selectCommand.CommandText = "select * from [" + (tableName ?? "").Replace("]", "]]") + "] where 1=0";
                        selectCommand.CommandType = CommandType.Text;
                        selectCommand.Connection = connection;

                        var dataReader = selectCommand.ExecuteReader();
                        dtSchema = dataReader.GetSchemaTable();
                        selectCommand = null;
                        dataReader = null;
                    }

                    catch (Exception ex) //catch any error and hold it
                    {
                        exception = ex;
                    }

                    connection.Close();
                }
                //rethrow error if one occurred
                if (exception != null)
                {
                    throw exception;
                }

                DatabaseColumn column;

                // Each schema row, in the reader's column order, becomes one DatabaseColumn built
                // from its ColumnName, DataType and ColumnSize fields.
                foreach (System.Data.DataRow row in dtSchema.Rows)
                {
                    column = new DatabaseColumn();
                    column.ColumnName = row["ColumnName"].ToString();
                    column.DataType = row.Field<Type>("DataType");
                    column.Size = row.Field<int>("ColumnSize");


                    columns.Add(column);

                }

                dtSchema = null;
            }

            catch (Exception ex) //catch any error and hold it
            {
                // The table name goes into the message so the caller can tell which lookup failed.
                throw new Exception("Error looking up columns in table (" + tableName + "): " + ex.Message, ex);
            }
            return columns;
        }

        /// <summary>
        /// Runs one statement that returns no rows, such as an insert or update, and discards the
        /// affected-row count. Errors follow the same hold, close and rethrow pattern as
        /// GetRecords, with no wrapping message.
        /// </summary>
        public static void RunNonQuery(string sql, string connectionString)
        {
            Exception exception = null;
            System.Data.DataTable dtSchema = new System.Data.DataTable();
            //open connection to SQL Compact data file
            using (SqlCeConnection connection = new SqlCeConnection(connectionString))
            {
                connection.Open();

                try
                {
                    SqlCeCommand updateCommand = new SqlCeCommand(sql, connection);
                    updateCommand.ExecuteNonQuery();
                    updateCommand = null;

                }

                catch (Exception ex) //catch any error and hold it
                {
                    exception = ex;
                }

                connection.Close();
            }
            //rethrow error if one occurred
            if (exception != null)
            {
                throw exception;
            }

        }

        #endregion public methods
    }
}

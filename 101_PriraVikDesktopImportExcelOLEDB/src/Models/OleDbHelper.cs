using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace PriraVik.Desktop.Import.ExcelOLEDB.Models
{
    /// <summary>
    /// The OLE DB calls of ExcelOleDbConnection: the workbook's sheets and named ranges, a table's
    /// columns, rows of a query, and statements run for their side effects. Table names come
    /// already formatted by the caller.
    /// </summary>
    public static class OleDbHelper
    {
        /// <summary>
        /// The tables (sheets and named ranges) the driver lists for the workbook.
        /// </summary>
        public static List<DatabaseTable> GetTables(string connectionString)
        {
            var tables = new List<DatabaseTable>();
            using (var connection = new OleDbConnection(connectionString))
            {
                connection.Open();
                var schema = connection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                if (schema == null) return tables;
                foreach (DataRow row in schema.Rows)
                {
                    tables.Add(new DatabaseTable
                    {
                        Name = row["TABLE_NAME"].ToString(),
                        Catalog = row["TABLE_CATALOG"].ToString(),
                        Schema = row["TABLE_SCHEMA"].ToString(),
                        Type = row["TABLE_TYPE"].ToString()
                    });
                }
            }
            return tables;
        }

        /// <summary>
        /// The first result table of sql.
        /// </summary>
        public static DataTable GetRecords(string sql, string connectionString)
        {
            var table = new DataTable();
            using (var connection = new OleDbConnection(connectionString))
            using (var adapter = new OleDbDataAdapter(sql, connection))
            {
                adapter.Fill(table);
            }
            return table;
        }

        /// <summary>
        /// The columns of a table, read from the schema of a query that returns no rows.
        /// </summary>
        public static List<DatabaseColumn> GetColumns(string tableName, string connectionString)
        {
            var columns = new List<DatabaseColumn>();
            try
            {
                using (var connection = new OleDbConnection(connectionString))
                using (var command = new OleDbCommand("select * from " + tableName + " where 1=0", connection))
                {
                    connection.Open();
                    using (var reader = command.ExecuteReader(CommandBehavior.SchemaOnly))
                    {
                        foreach (DataRow row in reader.GetSchemaTable().Rows)
                        {
                            columns.Add(new DatabaseColumn
                            {
                                ColumnName = row["ColumnName"].ToString(),
                                DataType = row.Field<Type>("DataType"),
                                Size = row.Field<int>("ColumnSize")
                            });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Error looking up columns in table (" + tableName + "): " + ex.Message, ex);
            }
            return columns;
        }

        /// <summary>
        /// Runs sql for its side effects.
        /// </summary>
        public static void RunNonQuery(string sql, string connectionString)
        {
            using (var connection = new OleDbConnection(connectionString))
            using (var command = new OleDbCommand(sql, connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
        }
    }
}

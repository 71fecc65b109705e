/*
 * Static helpers that read table and column metadata, run queries and commands over an
 * OdbcConnection, and log the SQL they send. Table and column lists are cached as text files under
 * Path, one line per entry with fields split by "~|~". Each file is named from the cleaned
 * database name, the table name and the shared DatabaseConnectionID. Caching is off while that ID
 * is "-1" or empty, and files older than one day by creation time are deleted and rebuilt from the
 * live schema. The ID is static and shared by all callers, and it is part of every cache file
 * name, so it must be set before metadata is looked up.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.ImportExportProviders;

namespace PriraVik.Desktop.Import.ODBCDatabase.Models
{

    /// <summary>
    /// ODBC Helpers
    /// </summary>
    public static class ODBCHelper
    {
        /// <summary>
        /// "-1" means no connection is identified, which turns off reading and writing of cache
        /// files.
        /// </summary>
        private static string _DatabaseConnectionID = "-1";
        public static string DatabaseConnectionID
        {
            get
            {
                return _DatabaseConnectionID;
            }
            set
            {
                _DatabaseConnectionID = value;
            }
        }
        private static void Open(OdbcConnection connection)
        {
            // Leaves an open or busy connection as it is; nothing in this class closes a
            // connection it opened.
            if (connection.State == ConnectionState.Closed || connection.State == ConnectionState.Broken)
            {
                connection.Open();
            }
        }

        /// <summary>
        /// Get List of Tables
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public static List<DatabaseTable> GetTables(OdbcConnection connection)
        {
            List<DatabaseTable> columns = new List<DatabaseTable>();
            string database = connection.Database;
            // The path is built before the null check below, so a null ID adds nothing to the
            // name; e.g. database "My Db" with ID "7" gives Path + "My_Db_Tables7.cfg".
            string filePath = Path + cleanTableName(database) + "_Tables" + _DatabaseConnectionID + ".cfg";
            string sep = "~|~";
            try
            {
                if (_DatabaseConnectionID == null)
                {
                    _DatabaseConnectionID = "-1";
                }
                if (File.Exists(filePath) && _DatabaseConnectionID != "-1" && _DatabaseConnectionID != "")
                {
                    if (File.GetCreationTime(filePath) < DateTime.Now.AddDays(-1))
                    {
                        // An expired cache file is deleted, and control falls through to the live
                        // lookup, which writes a new file.
                        File.Delete(filePath);
                    }
                    else
                    {
                        var rows = File.ReadAllLines(filePath);
                        foreach (var rw in rows)
                        {
                            // Each line must hold Catalog, Name, Schema and Type in that order,
                            // matching what the writer below emits; a short line throws, the
                            // exception is swallowed and the live lookup runs.
                            var row = rw.Split(new string[] { sep }, StringSplitOptions.None);
                            columns.Add(new DatabaseTable
                            {
                                Catalog = row[0],
                                Name = row[1],
                                Schema = row[2],
                                Type = row[3]
                            });
                        }
                        ToLog("GetTables: From File.");
                        return columns;
                    }
                }
            }
            catch (Exception) { }
            try
            {
                Open(connection);
                // The file is opened, and so created or truncated, even when caching is off, but
                // lines are only written for a valid ID.
                using (StreamWriter writer = new StreamWriter(filePath))
                {
                    // Uses the ODBC Tables schema collection, and each column is read only if the
                    // driver returns it; otherwise that field stays empty.
                    var dtbl = connection.GetSchema(OdbcMetaDataCollectionNames.Tables);
                    if (dtbl != null)
                    {
                        foreach (DataRow row in dtbl.Rows)
                        {
                            var s = "";
                            var t = "";
                            var u = "";
                            var v = "";
                            var table = new DatabaseTable();
                            if (dtbl.Columns.Contains("Table_Type") && row["Table_Type"] != null)
                            {
                                s = row.Field<string>("Table_Type");
                            }
                            if (dtbl.Columns.Contains("Table_Name") && row["Table_Name"] != null)
                            {
                                t = row.Field<string>("Table_Name");
                            }
                            if (dtbl.Columns.Contains("Table_Schem") && row["Table_Schem"] != null)
                            {
                                u = row.Field<string>("Table_Schem");
                            }
                            if (dtbl.Columns.Contains("Table_Cat") && row["Table_Cat"] != null)
                            {
                                v = row.Field<string>("Table_Cat");
                            }
                            table.Type = s;
                            table.Name = t;
                            table.Schema = u;
                            table.Catalog = v;
                            columns.Add(table);
                            if (_DatabaseConnectionID != "-1" && _DatabaseConnectionID != "")
                            {
                                writer.WriteLine(table.Catalog + sep + table.Name + sep + table.Schema + sep + table.Type);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in opening, querying or writing the cache is rethrown with this
                // prefix, and the original becomes the inner exception.
                throw new Exception("Error looking up table list: " + ex.Message, ex);
            }
            return columns;
        }

        /// <summary>
        /// Retrieve Records
        /// </summary>
        /// <param name="sql">SQL Command</param>
        /// <param name="connection">ODBC Connection</param>
        /// <returns></returns>
        public static DataTable GetRecords(string sql, OdbcConnection connection)
        {
            DataSet ds = new DataSet();
            ToLog("GetRecords: " + sql);
            // Fill opens a closed connection itself and closes it again afterwards, so Open is not
            // needed here.
            OdbcDataAdapter adapter = new OdbcDataAdapter(sql, connection);
            adapter.Fill(ds, "data");
            adapter = null;
            // The result is the single table filled under the name "data"; an SQL error reaches
            // the caller unwrapped.
            ToLog("GetRecords Returned : " + ds.Tables[0].Rows.Count);
            return ds.Tables[0];
        }


        /// <summary>
        /// Path for MetaData
        /// </summary>
        public static string Path
        {
            get
            {
                // The folder is created on first use, and a failure to create it is ignored here.
                string path = Paths.SettingsPath + "\\ProviderSettings\\ODBC\\";
                try
                {
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                }
                catch (Exception) { }
                // Collapses doubled backslashes, e.g. when SettingsPath already ends with one.
                return path.Replace("\\\\", "\\");
            }

        }
        #region private methods

        /// <summary>
        /// Remove Special characters from Table Name
        /// </summary>
        /// <param name="s">TableName</param>
        /// <returns>Clean string</returns>
        private static string cleanTableName(string s)
        {
            if (s == null) return "NameNull";
            // Keeps only ASCII letters, digits, spaces and hyphens, then turns spaces into
            // underscores, so "My Db.1" becomes "My_Db1"; a name with nothing left becomes "Name".
            Regex regex = new Regex("[^a-zA-Z0-9 -]");
            s = regex.Replace(s, "");
            s = s.Replace(" ", "_");
            s = s.Trim();
            if (s.Length < 1)
            {
                s = "Name";
            }
            return s;
        }

        /// <summary>
        /// Base 64 Encode
        /// </summary>
        /// <param name="plainText"></param>
        /// <returns></returns>
        public static string Base64Encode(string plainText)
        {
            // The text is encoded as UTF-8 bytes and then as Base64, e.g. "abc" gives "YWJj".
            var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
            return System.Convert.ToBase64String(plainTextBytes);
        }
        #endregion
        /// <summary>
        /// Get Columns
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="connection">ODBC Connection</param>
        /// <returns>List Databasecolumn</returns>
        public static List<DatabaseColumn> GetColumns(string tableName, OdbcConnection connection)
        {
            // Uses the same cache scheme as GetTables, with one file per database and table, e.g.
            // "Db_Orders7.cfg"; the ID is read here before its null check.
            var filePath = Path + cleanTableName(connection.Database) + "_" + cleanTableName(tableName) + _DatabaseConnectionID + ".cfg";
            var sep = "~|~";
            List<DatabaseColumn> columns = new List<DatabaseColumn>();
            try
            {
                if (DatabaseConnectionID == null)
                {
                    _DatabaseConnectionID = "-1";
                }
                if (File.Exists(filePath) && _DatabaseConnectionID != "-1" && _DatabaseConnectionID != "")
                {
                    if (File.GetCreationTime(filePath) < DateTime.Now.AddDays(-1))
                    {
                        
                        File.Delete(filePath);
                    }
                    else
                    {
                        var rows = File.ReadAllLines(filePath);
                        foreach (var rw in rows)
                        {
                            // The line layout is ColumnName, Size, type FullName, as written at
                            // the end of this method.
                            var row = rw.Split(new string[] { sep }, StringSplitOptions.None);
                            var c = new DatabaseColumn();
                            c.ColumnName = row[0];
                            // Type.GetType with a bare FullName returns null for types it cannot
                            // find without an assembly name.
                            c.DataType = Type.GetType(row[2]);
                            // Sizes above 32767 overflow Int16, and the catch then empties the
                            // list so the live lookup runs.
                            c.Size = Convert.ToInt16(row[1]);
                            columns.Add(c);
                        }
                        return columns;
                    }
                }
            }
            catch (Exception)
            {
                // Clearing discards rows read before the failure, so the live lookup does not
                // duplicate them.
                columns.Clear();
            }

            try
            {
                Open(connection);
                //sets the sql statement and connects
                var command = new OdbcCommand();
                using (command)
                {
                    // "where 1=0" returns no rows, so only the result schema is fetched. tableName
                    // is inserted verbatim, so it must already carry any schema prefix or quoting
                    // the driver needs.
                    command.CommandText = "select * from " + tableName + " where 1=0";
                    command.CommandType = System.Data.CommandType.Text;
                    command.Connection = connection;
                    ToLog(command.CommandText);
                    var dataReader = command.ExecuteReader();
                    using (dataReader)
                    {
                        var schemaTable = dataReader.GetSchemaTable();
                        foreach (DataRow row in schemaTable.Rows)
                        {
                            var c = new DatabaseColumn();
                            c.ColumnName = row["ColumnName"].ToString();
                            // DataType and ColumnSize come from the reader's schema table; a
                            // DBNull ColumnSize throws and is wrapped below.
                            c.DataType = row.Field<Type>("DataType");
                            c.Size = row.Field<int>("ColumnSize");
                            columns.Add(c);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Error looking up columns in table (" + tableName + "): " + ex.Message, ex);
            }
            try
            {
                // The cache is written only after a successful live lookup and only for a real ID.
                if (_DatabaseConnectionID != "-1" && _DatabaseConnectionID != "")
                {
                    StreamWriter writer = new StreamWriter(filePath);
                    using (writer)
                    {
                        foreach (var row in columns)
                        {
                            // Written as ColumnName~|~Size~|~FullName, e.g.
                            // "Id~|~4~|~System.Int32".
                            var r = row.ColumnName + sep + row.Size + sep + row.DataType.FullName.ToString();
                            writer.WriteLine(r);
                        }
                    }
                    FileIOSecurity.AdjustReadWriteFile(filePath);
                }
            }
            catch (Exception ex)
            {

                // Write failures are only logged, and the caller still gets the columns.
                ToLog("! Error writing column list: `" + filePath+ "` "+  ex.Message);
            }
            return columns;
        }
        /// <summary>
        /// Run Non Query
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="connection">Connection</param>
        public static void RunNonQuery(string sql, OdbcConnection connection)
        {
            // Opens the connection only if needed and leaves it open; failures reach the caller
            // unwrapped.
            Open(connection);
            ToLog("RunNonQuery : " + sql);
            OdbcCommand cmd = new OdbcCommand(sql, connection);
            cmd.ExecuteNonQuery();
            cmd = null;
        }
        /// <summary>
        /// Write to Log
        /// </summary>
        /// <param name="message"></param>
        public static void ToLog(string message)
        {
            // Every message from this class carries the same prefix before it is passed to LogSQL.
            var logMessage = "Import Provider ODBC: " + message;
            LogSQL.LogCommand(logMessage);
        }

    }
}

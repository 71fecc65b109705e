/*
 * Copies the selected tables of a SQL Server Compact source into a SQLite database file. CopyRows
 * first runs an embedded schema script on the destination, reads the table lists of both sides and
 * drops every trigger in the destination. It then reads the source rows of each selected table and
 * writes them one INSERT statement at a time inside a per-table transaction, publishing progress
 * through the event aggregator. GetInvariantText and GetColumnValue turn values into SQL literals,
 * which BuildInsertScript assembles. A failure in one table goes into that table's status and the
 * loop moves on; the dropped triggers are recreated at the end from their stored SQL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using Microsoft.SqlServer.Management.Smo;
using System.Windows.Threading;
using System.Data.SQLite;

using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Unity;


using PriraVik.Desktop.ModuleConfigurationRepair.Events;
using static PriraVik.Desktop.ModuleConfigurationRepair.Models.Settings;
using PriraVik.Desktop.ModuleConfigurationRepair.Enums;
using PriraVik.DatabaseCopy.Data;

namespace PriraVik.Desktop.ModuleConfigurationRepair.Models
{
    /// <summary>
    /// Class to access data in SQLite 
    /// </summary>
    public class SqlLite : SQLBase
    {
        IEventAggregator eventaggregator;
        IUnityContainer container;
        /// <summary>
        /// The copy loop uses this to publish the percentage of rows copied; the constructor sets
        /// it once.
        /// </summary>
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;


        public SqlLite(IEventAggregator eventaggregator, IUnityContainer container)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
        }

        public DatabaseTypeEnum DatabaseType => DatabaseTypeEnum.SQLLite;

        /// <summary>
        /// Only serverName reaches the string, as the SQLite file path: a serverName of app.db
        /// gives "Data Source=app.db;".
        /// </summary>
        private static string CreateConnectionString(string serverName, string userName, string passeord)
        {
            return String.Format("Data Source={0};", serverName);
        }

        /// <summary>
        /// serverDirection chooses between the source and the destination settings, and the
        /// connection stays open only long enough to read the provider's table schema. On a failure
        /// the exception comes back through the out parameter, together with the tables gathered up
        /// to that point, so the caller receives an array rather than null.
        /// </summary>
        private static TableInfo[] GetTablesInternal(DatabaseCopyModel databaseCopyModel, ServerDirectionType serverDirection, out Exception exception)
        {
            List<TableInfo> tables = new List<TableInfo>();

            exception = null;

            String serverName = serverDirection == ServerDirectionType.Source ? databaseCopyModel.SourceDatabaseSetting.ServerName : databaseCopyModel.DestinationDatabaseSetting.ServerName;
            String userName = serverDirection == ServerDirectionType.Source ? databaseCopyModel.SourceDatabaseSetting.UserName : databaseCopyModel.DestinationDatabaseSetting.UserName;
            String password = serverDirection == ServerDirectionType.Source ? databaseCopyModel.SourceDatabaseSetting.Password : databaseCopyModel.DestinationDatabaseSetting.Password;


            using (SQLiteConnection connection = new SQLiteConnection(CreateConnectionString(serverName, userName, password)))
            {
                try
                {
                    connection.Open();

                    // Get tables
                    DataTable schemaObject = connection.GetSchema("tables");

                    // Column index 2 of each schema row is read as the table name; names beginning
                    // with MSys and names listed in IgnoredTables.Items are left out.
                    foreach (DataRow folderRow in schemaObject.Rows)
                    {
                        if(!folderRow[2].ToString().StartsWith("MSys"))
                        {
                            if (!IgnoredTables.Items.Contains(folderRow[2].ToString()))
                            {
                                tables.Add(new TableInfo(folderRow[2].ToString()));
                            }
                        }
                    }

                    return tables.ToArray();
                }
                catch (System.Exception exp)
                {
                    exception = exp;
                    return tables.ToArray();
                }
                finally
                {
                    if (connection.State != ConnectionState.Closed) connection.Close();
                }
            }
        }

        /// <summary>
        /// Returns the number of tables found. Tables that also appear in
        /// databaseCopyModel.SelectedTables, matched by exact name, are marked as selected and take
        /// that entry's DeleteRows and EnableIdentityInsert flags. A read failure still yields the
        /// partial array from GetTablesInternal, so the loop runs over whatever was read while the
        /// exception is passed out.
        /// </summary>
        public static Int32 GetTables(DatabaseCopyModel databaseCopyModel, ServerDirectionType serverDirection, out TableInfo[] tables, out Exception exception)
        {
            tables = null;
            exception = null;

            tables = GetTablesInternal(databaseCopyModel, serverDirection, out exception);

            foreach (var selectedTable in databaseCopyModel.SelectedTables)
            {
                TableInfo tableInfo = tables.FirstOrDefault(table => table.Name == selectedTable.Name);

                if (tableInfo != null)
                {
                    tableInfo.Selected = true;
                    tableInfo.DeleteRows = selectedTable.DeleteRows;
                    tableInfo.EnableIdentityInsert = selectedTable.EnableIdentityInsert;
                }
            }

            return tables.Length;
        }
        /// <summary>
        /// Runs the embedded resource whose name ends with Toolbox-SQLite.sql against the
        /// destination file as a single command. Single throws when no resource matches or more
        /// than one does; like a script error, that lands in the catch and the method returns false
        /// with the exception.
        /// </summary>
        private static bool CreateDatabaseSchema(DatabaseCopyModel databaseCopyModel, out Exception exception)
        {
            exception = null;

            String serverName = databaseCopyModel.DestinationDatabaseSetting.ServerName;
            String userName = databaseCopyModel.DestinationDatabaseSetting.UserName;
            String password = databaseCopyModel.DestinationDatabaseSetting.Password;

            using (SQLiteConnection connection = new SQLiteConnection(CreateConnectionString(serverName, userName, password)))
            {
                try
                {
                    string sqlScript = "";

                    var assembly = Assembly.GetExecutingAssembly();
                    var resourceName = assembly.GetManifestResourceNames().Single(str => str.EndsWith("Toolbox-SQLite.sql"));

                    using (Stream stream = assembly.GetManifestResourceStream(resourceName))
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        sqlScript = reader.ReadToEnd();
                    }

                    connection.Open();

                    using (SQLiteCommand command = new SQLiteCommand(sqlScript, connection))
                    {
                        Int32 result = command.ExecuteNonQuery();
                        return true;
                    }
                }
                catch (System.Exception exp)
                {
                    exception = exp;
                    return false;
                }
                finally
                {
                    if (connection.State != ConnectionState.Closed) connection.Close();
                }
            }
        }

        /// <summary>
        /// Drives the whole copy, and its result carries the total number of rows inserted across
        /// all tables along with the error that was kept. Order matters here: the schema has to
        /// exist before the target table list is read. Triggers are removed for the duration of the
        /// inserts and recreated from their stored SQL afterwards.
        /// </summary>
        private CopyRowsReturnArgs CopyRows_SQLITE(DatabaseCopyModel databaseCopyModel)
        {
            Exception exception = null;
            DbConnection sourceConnection = null;
            CopyRowsReturnArgs result = new CopyRowsReturnArgs();
            TableInfo currentTable = null;

            TableInfo[] sourceTables = null;
            TableInfo[] targetTables = null;

            try
            {
                // The new database gets its tables from the embedded schema before anything is copied.
                if (!CreateDatabaseSchema(databaseCopyModel, out exception))
                {
                    result.Exception = exception;
                    return result;
                }

                // This source connection is closed only in the outer finally; the rows themselves
                // are read through MSSQLCe.GetTableData.
                sourceConnection = MSSQLCe.GetConnection();

                MSSQLCe.GetTables(databaseCopyModel, ServerDirectionType.Source, out sourceTables, out exception);
                // The target list is read after the schema script has run, so it includes the
                // tables that the script created.
                GetTables(databaseCopyModel, ServerDirectionType.Target, out targetTables, out exception);



                String serverName = databaseCopyModel.DestinationDatabaseSetting.ServerName;
                String userName = databaseCopyModel.DestinationDatabaseSetting.UserName;
                String password = databaseCopyModel.DestinationDatabaseSetting.Password;


                int totalRowCountToBeCopied = 0;

                using (SQLiteConnection sQLiteConnection = new SQLiteConnection(CreateConnectionString(serverName, userName, password)))
                {
                    // Triggers actually dropped so far; only these are recreated, both after the
                    // copy and when something throws.
                    List<SQLiteTrigger> removedTriggers = new List<SQLiteTrigger>();

                    try
                    {
                        // Get triggers
                        SQLiteTrigger[] triggers = GetTriggers(sQLiteConnection, "", out exception);

                        // delete all triggers
                        foreach (SQLiteTrigger trigger in triggers)
                        {
                            // delete and add trigger to list of deleted triggers
                            if (DeleteTrigger(sQLiteConnection, trigger, out exception))
                            {
                                // Only a successful drop is recorded, so a trigger that failed to
                                // drop is never recreated a second time.
                                removedTriggers.Add(trigger);
                            }
                            else
                            {
                                // The drop error is set aside because the restore calls below
                                // overwrite exception with their own results.
                                Exception dropException = exception;

                                // Restore all deleted triggers
                                foreach (SQLiteTrigger removedTrigger in removedTriggers)
                                {
                                    AddTrigger(sQLiteConnection, removedTrigger, out exception);
                                }

                                // At this point the triggers dropped earlier have been recreated,
                                // so clearing the list keeps the final restore from creating them
                                // again.
                                removedTriggers.Clear();
                                exception = dropException;

                                if (exception != null)
                                {
                                    // ErrorCode 5 is SQLite busy; the message goes to every
                                    // selected table as status and the error is cleared instead of
                                    // being returned. Any other error is returned as it is.
                                    if (exception is SQLiteException && ((SQLiteException)exception).ErrorCode == 5)
                                    {
                                        // Busy error - If here was nothing else going on it would be a 'circular foreign key relationship'
                                        foreach (TableInfo table in databaseCopyModel.SelectedTables)
                                        {
                                            table.CurrentStatus = exception.Message;
                                        }

                                        result.Exception = null;
                                        exception = null;
                                    }
                                }

                                result.Exception = exception;
                                // Break leaves only the drop loop: the copy below still runs, with
                                // the remaining triggers still present.
                                break;
                            }
                        }

                        // DeleteTrigger and AddTrigger close the connection in their finally
                        // blocks, so it must be reopened before the transactions below.
                        if (sQLiteConnection.State != ConnectionState.Open)
                        {
                            sQLiteConnection.Open();
                        }

                        SqlCeConnection connection = MSSQLCe.GetSqlCeConnection(databaseCopyModel, ServerDirectionType.Source);
                        Int32 percentage = 0;
                        // Total row count over the selected tables, read from the source; it
                        // serves only as the denominator of the progress percentage.
                        Int32 result1 = MigrationHelper.GetTotalRecords(databaseCopyModel.SelectedTables, connection);

                        foreach (TableInfo table in databaseCopyModel.SelectedTables)
                        {
                            // RowsCopied counts only the rows of the current table, for its status
                            // text. totalRowCountToBeCopied keeps the running total across tables,
                            // and the finally block copies that total back into RowsCopied.
                            result.RowsCopied = 0;
                            currentTable = table;

                            table.CurrentStatus = "";

                            // Ensure that source table and corresponding target table exist and match (column name, type etc
                            TableMatchType tableMatchStatus = TableExistAndMatch(sourceTables, table.Name, targetTables, table.MappingTableName, out exception);

                            // The returned DataSet's table is looked up by the source table name.
                            // A null DataSet or a missing table ends in the general catch below
                            // and becomes the table's status.
                            DataSet ds = MSSQLCe.GetTableData(databaseCopyModel, table.Name, out exception);

                            try
                            {
                                DataTable data = ds.Tables[table.Name];

                                using (SQLiteCommand command = new SQLiteCommand(sQLiteConnection))
                                {
                                    // All rows of one table are inserted under one transaction. A
                                    // failing row therefore rolls back every row of that table
                                    // already inserted, and the exception is rethrown to the
                                    // handlers below.
                                    using (SQLiteTransaction tran = sQLiteConnection.BeginTransaction())
                                    {
                                        try
                                        {
                                            foreach (DataRow row in data.Rows)
                                            {
                                                // Rows come from the source table named table.Name
                                                // but are written to table.MappingTableName.
                                                string sql = BuildInsertScript(data, row, table.MappingTableName);

                                                command.CommandText = sql;
                                                command.ExecuteNonQuery();

                                                result.RowsCopied++;
                                                totalRowCountToBeCopied++;
                                                table.CurrentStatus = string.Format("Copying Data ({0:n0} of {1:n0} rows)...", result.RowsCopied, data.Rows.Count);

                                                // Progress is published every 100 rows of the
                                                // running total, truncated to a whole percent. With
                                                // 1,000 rows in all, the 300th row publishes 30, and
                                                // rows 301 to 399 publish nothing.
                                                if(totalRowCountToBeCopied % 100 == 0)
                                                {
                                                    double percentage2 = (totalRowCountToBeCopied / (double)result1) * 100;
                                                    percentage = (Int32)percentage2;

                                                    _EventAggregator.GetEvent<PriraVik.Desktop.ModuleConfigurationRepair.Events.MigrationUpdateStatus>().Publish(percentage);
                                                }
                                            }
                                            tran.Commit();
                                        }
                                        catch (System.Exception exp)
                                        {
                                            tran.Rollback();
                                            throw exp;
                                        }
                                    }
                                }
                            }
                            catch (System.Data.SQLite.SQLiteException exp)
                            {
                                // The exception's ErrorCode, read through ExternalException, is
                                // treated as a SQLiteErrorCode. Constraint violations get a fixed
                                // message; any other code gets the exception's own message.
                                System.Data.SQLite.SQLiteErrorCode npgE = (System.Data.SQLite.SQLiteErrorCode)((System.Runtime.InteropServices.ExternalException)exp).ErrorCode;

                                switch(npgE)
                                {
                                    case System.Data.SQLite.SQLiteErrorCode.Constraint:
                                        table.CurrentStatus = "ERROR: One or more Constraints";
                                        break;
                                    default:
                                        table.CurrentStatus = exp.Message;
                                        break;
                                }

                                table.CurrentStatusDetails = SMOHelper.RetrieveInnerExceptions(exp);
                                // Continue skips the success message below and leaves this table's
                                // error status in place. Rows counted before the failure stay in
                                // the running total even though the transaction was rolled back.
                                continue;
                            }
                            catch (System.Exception exp)
                            {
                                table.CurrentStatus = exp.Message;
                                table.CurrentStatusDetails = SMOHelper.RetrieveInnerExceptions(exp);
                                continue;
                            }

                            if (result.RowsCopied < 0)
                            {
                                table.CurrentStatus = exception.Message;
                                table.CurrentStatusDetails = SMOHelper.RetrieveInnerExceptions(exception);
                            }
                            else
                            {
                                // Reached only when the table's transaction committed; the count
                                // covers the rows of this table alone.
                                table.CurrentStatus = string.Format("Success - {0} Rows copied.", result.RowsCopied.ToString());
                            }
                        }

                        // Recreates the dropped triggers from the SQL that GetTriggers read; each
                        // failure overwrites result.Exception, so the last one is kept.
                        foreach (SQLiteTrigger trigger in removedTriggers)
                        {
                            if (!AddTrigger(sQLiteConnection, trigger, out exception))
                            {
                                result.Exception = exception;
                            }
                        }
                    }
                    catch (System.Exception exp)
                    {
                        // An unexpected error still puts the dropped triggers back before the
                        // error is reported; failures of these restores are ignored here.
                        foreach (SQLiteTrigger trigger in removedTriggers)
                        {
                            AddTrigger(sQLiteConnection, trigger, out exception);
                        }

                        result.Exception = exp;
                    }
                    finally
                    {
                        // Runs on every path, so the caller sees the total across tables rather
                        // than the count of the last table.
                        result.RowsCopied = totalRowCountToBeCopied;
                        if (sQLiteConnection.State != ConnectionState.Closed) sQLiteConnection.Close();

                    }
                }
            }
            catch (System.Exception exp)
            {
                // Catches failures outside the SQLite block, such as the schema script or opening
                // the source connection.
                exception = exp;
                result.Exception = exp;
                if (currentTable != null)
                {
                    currentTable.CurrentStatus = exp.Message;
                    currentTable.CurrentStatusDetails = exp.InnerException?.Message;
                }
            }
            finally
            {
                sourceConnection?.Close();
            }

            return result;
        }


        /// <summary>
        /// Turns the invariant text of one field into a SQL literal. Empty text in a nullable
        /// column becomes NULL, and because DBNull converts to an empty string, database nulls
        /// arrive here in that form. In a non-nullable string column an empty value becomes ''.
        /// </summary>
        private string GetColumnValue(System.Data.DataColumn column, string dataValue)
        {
            if (column.AllowDBNull && string.IsNullOrEmpty(dataValue))
            {
                return "NULL";
            }
            else
            {
                var type = column.DataType;

                if (type == typeof(String))
                {
                    // Replace single apostrophe with double to avoid error (e.g. it's to it''s)
                    if (dataValue.Contains("'"))
                    {
                        string newString = "";

                        foreach (char c in dataValue.ToCharArray())
                        {
                            newString += c.ToString();

                            if (c.ToString() == "'")
                            {
                                newString += "'";
                            }
                        }

                        return "'" + newString + "'";
                    }
                    else
                    {
                        return "'" + dataValue + "'";
                    }
                }
                else if (type == typeof(DateTime))
                {
                    return "'" + dataValue + "'";
                }
                else if (type == typeof(byte[]))
                {
                    // The text is already hex from GetInvariantText, so the bytes 0x0A 0xFF become
                    // X'0AFF', SQLite's blob literal.
                    return "X'" + dataValue + "'";
                }
                else if (type == typeof(Guid))
                {
                    return "'" + dataValue + "'";
                }
                else
                {
                    // Numbers and other types go in unquoted and rely on invariant-culture
                    // formatting, so a decimal is written as 1.5 and not 1,5.
                    return dataValue;
                }
            }
        }

        /// <summary>
        /// Builds one INSERT statement per row, with the columns in DataTable order; the Remove
        /// calls cut off each trailing comma. For table T with columns Id and Name and the row (1,
        /// a'b), the result is "Insert into T (" and a line break, then "Id,Name) values
        /// (1,'a''b');" and a line break. Table and column names are inserted as they are, without
        /// quoting.
        /// </summary>
        private string BuildInsertScript(DataTable dataTable, DataRow row, string tableName)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(string.Format("Insert into {0} (", tableName));
            
            foreach (DataColumn column in dataTable.Columns)
            {
                sb.Append(column.ColumnName);
                sb.Append(",");
            }
            sb.Remove(sb.Length - 1, 1);

            sb.Append(") values (");
            foreach (DataColumn column in dataTable.Columns)
            {
                sb.Append(GetColumnValue(column, GetInvariantText(row[column])));
                sb.Append(",");
            }
            sb.Remove(sb.Length - 1, 1);

            sb.AppendLine(");");
            return sb.ToString();
        }

        /// <summary>
        /// Formats a field value independent of the machine's culture. A DateTime becomes
        /// yyyy-MM-dd HH:mm:ss with up to seven fraction digits, dropping trailing zeros, and
        /// dropping the dot too when the fraction is zero. A byte array becomes uppercase hex
        /// without separators. Everything else goes through Convert.ToString with the invariant
        /// culture.
        /// </summary>
        private static string GetInvariantText(object value)
        {
            if (value is DateTime)
            {
                return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture);
            }
            if (value is byte[])
            {
                return BitConverter.ToString((byte[])value).Replace("-", "");
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public CopyRowsReturnArgs CopyRows(DatabaseCopyModel databaseCopyModel)
        {
            return this.CopyRows_SQLITE(databaseCopyModel);
        }

        /// <summary>
        /// Returns column metadata, not rows: the SchemaOnly reader yields GetSchemaTable for
        /// SELECT * on the named table. Open is called here without checking the state first,
        /// unlike in the trigger helpers, and the connection is closed again whatever happens. Any
        /// error gives null plus the exception.
        /// </summary>
        public DataTable GetTable(SQLiteConnection connection, String tableName, out Exception exception)
        {
            exception = null;

            try
            {
                connection.Open();
                var command = new SQLiteCommand(string.Format("SELECT * from {0}", tableName), connection);
                command.CommandType = CommandType.Text;
                var reader = command.ExecuteReader(CommandBehavior.SchemaOnly);
                return reader.GetSchemaTable();
            }
            catch (System.Exception exp)
            {
                exception = exp;
                return null;
            }
            finally
            {
                if (connection.State == ConnectionState.Open)
                {
                    try
                    {
                        connection.Close();
                    }
                    catch { }
                }
            }
        }




        /// <summary>
        /// Hides the base version: it recurses on FKEY_TO_TABLE, the table SQLite names as
        /// referenced, keeps only the tables of the current walk in the walked list, so cyclic
        /// keys end, and removes duplicates by constraint name.
        /// </summary>
        private static ForeignKeyViolation[] GetForeignKeys(ForeignKeyViolation[] allForeignKeys, String tableName)
        {
            List<ForeignKeyViolation> foreignKeys = new List<ForeignKeyViolation>();

            var violationsForTable = allForeignKeys.Where(k => k.TABLE_NAME.ToLower() == tableName.ToLower()).ToArray();

            // An example with keys A to B and B to A, starting the walk at A: A is marked, and A's
            // key recurses into B. B's key then recurses into A, which is already marked and
            // returns nothing. B is unmarked on the way out, and the result holds both keys.
            if (violationsForTable.Length > 0 && !TablesAlreadyWalked.Contains(tableName))
            {
                TablesAlreadyWalked.Add(tableName);
                foreach (var foreignKey in violationsForTable)
                {
                    if (!foreignKeys.Select(t => t.CONSTRAINT_NAME).Contains(foreignKey.CONSTRAINT_NAME))
                    {
                        foreignKeys.Add(foreignKey);

                        var childForeignKeys = GetForeignKeys(allForeignKeys, foreignKey.FKEY_TO_TABLE);

                        foreach (var childFk in childForeignKeys)
                        {
                            if (!foreignKeys.Select(t => t.CONSTRAINT_NAME).Contains(childFk.CONSTRAINT_NAME))
                            {
                                foreignKeys.Add(childFk);
                            }
                        }
                    }
                }

                TablesAlreadyWalked.Remove(tableName);
                return foreignKeys.ToArray();
            }
            else
            {
                return foreignKeys.ToArray();
            }
        }

        /// <summary>
        /// Recreates a trigger by running its stored SQL text as it is. The connection passed in is
        /// opened if needed and always closed afterwards, so a caller that goes on using it must
        /// reopen it.
        /// </summary>
        private bool AddTrigger(SQLiteConnection connection, SQLiteTrigger trigger, out Exception exception)
        {
            exception = null;

            SQLiteConnection conn = null;

            try
            {
                conn = connection;

                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                SQLiteCommand command = new SQLiteCommand(String.Format("{0}", trigger.SQL), conn);
                command.CommandType = CommandType.Text;
                command.ExecuteNonQuery();

                return true;
            }
            catch (System.Exception exp)
            {
                exception = exp;
                return false;
            }
            finally
            {
                if (conn.State != ConnectionState.Closed) conn.Close();
            }
        }

        /// <summary>
        /// Drops the trigger by name. Like AddTrigger, it opens the connection when it is closed
        /// and closes it in finally, and it expects a SQLiteConnection behind the IDbConnection.
        /// </summary>
        private bool DeleteTrigger(IDbConnection connection, SQLiteTrigger trigger, out Exception exception)
        {
            exception = null;

            SQLiteConnection conn = null;

            try
            {
                conn = (SQLiteConnection)connection;

                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                SQLiteCommand command = new SQLiteCommand(String.Format("DROP TRIGGER {0}", trigger.Name), conn);
                command.CommandType = CommandType.Text;
                command.ExecuteNonQuery();

                return true;
            }
            catch (System.Exception exp)
            {
                exception = exp;
                return false;
            }
            finally
            {
                if (conn.State != ConnectionState.Closed) conn.Close();
            }
        }

        /// <summary>
        /// Reads the provider's Triggers schema, taking column 3 as the trigger name, column 2 as
        /// the table name and column 4 as the SQL. An empty or null tableName returns every
        /// trigger; otherwise table names are compared ignoring case. On an error, the triggers
        /// read so far are returned together with the exception.
        /// </summary>
        private SQLiteTrigger[] GetTriggers(IDbConnection connection, String tableName, out Exception exception)
        {
            exception = null;

            List<SQLiteTrigger> triggers = new List<SQLiteTrigger>();

            SQLiteConnection conn = null;

            try
            {
                conn = (SQLiteConnection)connection;

                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                // Get triggers
                DataTable schemaObject = conn.GetSchema("Triggers");

                foreach (DataRow folderRow in schemaObject.Rows)
                {
                    if (string.IsNullOrEmpty(tableName))
                    {
                        triggers.Add(new SQLiteTrigger(folderRow[3].ToString(), folderRow[2].ToString(), folderRow[4].ToString()));
                    }
                    else
                    {
                        if (folderRow[2].ToString().ToLower() == tableName.ToLower())
                        {
                            triggers.Add(new SQLiteTrigger(folderRow[3].ToString(), folderRow[2].ToString(), folderRow[4].ToString()));
                        }
                    }
                }

                return triggers.ToArray();

            }
            catch (System.Exception exp)
            {
                exception = exp;
                return triggers.ToArray();
            }
            finally
            {
                if (conn.State != ConnectionState.Closed) conn.Close();
            }
        }
    }
}

/*
 * Copies chosen tables from a source SQL Server database to a target database, using SMO for
 * schema work and ADO.NET for row data. CopyRows drives the process. It opens both connections
 * through GetSqlConnection and can create the target database first. For each selected table it
 * checks the target with TableExistAndMatch, builds a missing table with CopyTable, and loads rows
 * into one shared DataSet. It can then drop referencing foreign keys with DropForeignKeys and
 * empty the target with DeleteData, before bulk-inserting through CopyData. Once every table is
 * done, it recreates source foreign keys with CreateForeignKeys and replays the saved drop
 * scripts. Most failures do not propagate: they come back as out exceptions, -1 returns and status
 * text on each TableInfo.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using PriraVik.DatabaseCopy.Business.Models;
using PriraVik.DatabaseCopy.Data.Enums;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using DataType = Microsoft.SqlServer.Management.Smo.DataType;
using Index = Microsoft.SqlServer.Management.Smo.Index;

namespace PriraVik.DatabaseCopy.Data
{
    /// <summary>
    /// Declares no fields, so every call builds and closes its own connections and Server objects;
    /// nothing carries over between calls.
    /// </summary>
    public class SMOHelper
    {
        /// <summary>
        /// Joins the messages of the inner exceptions only, never the outer exception's own
        /// message, with no separator, then appends a newline. Example: A wrapping B wrapping C
        /// gives B's message, then C's message, then a newline; an exception with no inner gives
        /// just Environment.NewLine.
        /// </summary>
        public static string RetrieveInnerExceptions(Exception exception)
        {
            var message = "";
            return RetrieveInnerExceptions(message, exception) + Environment.NewLine;
        }

        /// <summary>
        /// Walks down the InnerException chain one level per call, adding each message to the
        /// accumulator, and returns at the first exception that has no inner one.
        /// </summary>
        private static string RetrieveInnerExceptions(string message, Exception exception)
        {
            if (exception.InnerException == null)
                return message;

            message += exception.InnerException.Message;
            return RetrieveInnerExceptions(message, exception.InnerException);
        }

        /// <summary>
        /// Inserts rows whose first value is i and second is the text 'Row i' into tableName, so
        /// the table must take an integer and a string in that column order. Any failure ends the
        /// loop silently, keeps the rows already inserted, and still closes the connection.
        /// </summary>
        public void SeedDatabase(DatabaseCopyModel databaseCopyModel, ServerDirectionType serverDirection, string tableName)
        {
            SqlConnection conn = GetSqlConnection(databaseCopyModel, serverDirection);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandType = CommandType.Text;
            try
            {
                conn.Open();
                // Runs for i = 5 through 99, which is 95 inserts, one statement each.
                for (int i = 5; i < 100; i++)
                {
                    cmd.CommandText = string.Format("Insert into {0} values({1}, 'Row {2}')", tableName, i.ToString(), i.ToString());
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Returns the number of database names placed in databases, or -1 with exception set; on
        /// failure databases stays an empty array, never null.
        /// </summary>
        internal int GetDatabases(DatabaseCopyModel databaseCopyModel, ServerDirectionType serverDirection, out String[] databases, out Exception exception)
        {
            databases = new String[] { };
            exception = null;
            Server server = null;
            try
            {
                List<String> databasesList = new List<string>();
                server = GetServer(databaseCopyModel, serverDirection, out exception);
                // GetServer reports problems through its out parameter rather than throwing, so
                // its exception is checked before the server is used.
                if (exception != null)
                    return -1;


                foreach (Database database in server.Databases)
                {
                    databasesList.Add(database.Name);
                }

                databases = databasesList.ToArray();
                return databasesList.Count;
            }
            catch (Exception ex)
            {
                // Best-effort disconnect on failure; any error from the disconnect is ignored so
                // the original exception is still the one reported.
                try
                {
                    if (server.ConnectionContext.IsOpen)
                        server.ConnectionContext.Disconnect();
                }
                catch
                {
                }
                exception = ex;
                return -1;
            }
        }

        /// <summary>
        /// Tables count as equal when the column counts match and every source column name is found
        /// in the target; types, order, keys and nullability are not compared. Example: source (Id,
        /// Name) against target (Name, Id) gives TablesEqual, while target (Id, Title) gives
        /// TableExistsButColumnsDoNotMatch. Any exception yields Unknown with exception set.
        /// </summary>
        public TableMatchType TableExistAndMatch(Server sourceServer, string sourceDatabaseName, string sourceTableName,
            Server targetServer, string targetDatabaseName, string targetTableName, out Exception exception)
        {
            exception = null;

            try
            {
                // An empty mapping name means the target table has the same name as the source;
                // only the local parameter changes.
                if (string.IsNullOrEmpty(targetTableName))
                    targetTableName = sourceTableName;

                Database sourceDatabase = sourceServer.Databases[sourceDatabaseName];
                Database targetDatabase = targetServer.Databases[targetDatabaseName];

                Table sourceTable = sourceDatabase.Tables[sourceTableName];
                // Checks membership first, so a missing target table is reported as
                // SourceTableExistsOnly instead of relying on the indexer.
                if (!targetDatabase.Tables.Contains(targetTableName))
                    return TableMatchType.SourceTableExistsOnly;
                Table targetTable = targetDatabase.Tables[targetTableName];
                if (targetTable == null)
                    return TableMatchType.SourceTableExistsOnly;

                //Check if both tables have the same number of columns 
                if (!sourceTable.Columns.Count.Equals(targetTable.Columns.Count))
                    return TableMatchType.TableExistsButColumnsDoNotMatch;

                // Column names within one table are unique, so equal counts plus every source name
                // found means the two name sets are the same. The comparison is ordinal string
                // equality, so "id" and "Id" do not match.
                for (int i = 0; i < sourceTable.Columns.Count; i++)
                {
                    bool columnFound = false;
                    for (int j = 0; j < targetTable.Columns.Count; j++)
                    {
                        if (sourceTable.Columns[i].Name == targetTable.Columns[j].Name)
                        {
                            columnFound = true;
                        }
                    }
                    if (!columnFound)
                        return TableMatchType.TableExistsButColumnsDoNotMatch;
                }

                return TableMatchType.TablesEqual;
            }
            catch(Exception ex)
            {
                exception = ex;
                return TableMatchType.Unknown;
            }
        }

        /// <summary>
        /// Returns one CopyRowsReturnArgs; RowsCopied is overwritten for each table, so it holds
        /// the count from the last table copied. The exception out parameter is also reused by the
        /// per-table calls, so on return it may hold a per-table error as well as a setup failure.
        /// </summary>
        internal CopyRowsReturnArgs CopyRows(DatabaseCopyModel databaseCopyModel, out Exception exception)
        {
            exception = null;
            SqlConnection connSource = null;
            SqlConnection connTarget = null;
            CopyRowsReturnArgs returnArgs = new CopyRowsReturnArgs();
            TableInfo selectedTable = null;
            try
            {
                // One DataSet serves every table; each table gets its own DataTable under the
                // source table name, and its rows are cleared after copying.
                DataSet dataSetTables = new DataSet();
                connSource = GetSqlConnection(databaseCopyModel, ServerDirectionType.Source);
                // GetSqlConnection always returns a new, unopened connection, so the open happens
                // here.
                if(connSource.State == ConnectionState.Closed)
                    connSource.Open();

                connTarget = GetSqlConnection(databaseCopyModel, ServerDirectionType.Target);
                ServerConnection connection = SmoConnection.For(connTarget);
                Server targetServer = new Server(connection);

                //If Copy To New Database has been selected 
                //The database needs to be created on the target Server
                if(databaseCopyModel.DestinationDatabase.NewDatabase)
                {
                    // For a new database, GetSqlConnection leaves out the target catalog because
                    // the database does not exist yet. CreateDatabase swallows errors, so the copy
                    // goes on even if creation fails, for example when the name already exists.
                    Database newDatabase = new Database(targetServer, databaseCopyModel.DestinationDatabase.DatabaseName);
                    CreateDatabase(newDatabase);
                    // Once created, the target connection names the new database.
                    connTarget.ConnectionString = new SqlConnectionStringBuilder(connTarget.ConnectionString) { InitialCatalog = databaseCopyModel.DestinationDatabase.DatabaseName }.ConnectionString;
                }
                // Opened only after the catalog switch above, since SqlConnection.ConnectionString
                // can only be replaced while the connection is closed.
                if (connTarget.State == ConnectionState.Closed)
                    connTarget.Open();

                ServerConnection srcConnection = SmoConnection.For(connSource);
                Server sourceServer = new Server(srcConnection);

                //Increase the execution timeout to ten minutes, 
                //may need to be adjusted to suit users needs 

                srcConnection.StatementTimeout = 600;
                // 600 seconds is ten minutes for SMO statements on both servers; the ADO.NET
                // commands further down use their own 360-second timeouts.
                connection.StatementTimeout = 600;
                // Holds the scripts of foreign keys dropped before deletes, so they can be rerun
                // against the target after every table is loaded.
                List<StringCollection> foreignKeysDropScripts = new List<StringCollection>();

                foreach (TableInfo selectedTableLoop in databaseCopyModel.SelectedTables)
                {
                    // Kept outside the loop so the outer catch can write its error onto the table
                    // that was being processed.
                    selectedTable = selectedTableLoop;
                    try
                    {
                        // Only SourceTableExistsOnly triggers table creation; TablesEqual, a
                        // column mismatch and Unknown all go straight on to copying into the
                        // existing target table.
                        TableMatchType tableMatchType = TableExistAndMatch(sourceServer, databaseCopyModel.SourceDatabase.DatabaseName, selectedTableLoop.Name,
                            targetServer, databaseCopyModel.DestinationDatabase.DatabaseName, selectedTableLoop.MappingTableName, out exception);

                        //If the table does not exists, create a new one in the target DB
                        if (tableMatchType == TableMatchType.SourceTableExistsOnly)
                        {
                            // Status strings on each TableInfo are how progress and errors reach
                            // the caller for every step.
                            selectedTableLoop.CurrentStatus = "Creating Destination Table...";
                            Database targetDB = targetServer.Databases[databaseCopyModel.DestinationDatabase.DatabaseName];
                            Table targetTable = CopyTable(targetDB, sourceServer.Databases[databaseCopyModel.SourceDatabase.DatabaseName].Tables[selectedTableLoop.Name], selectedTableLoop.MappingTableName, out exception);
                            // A failed create skips this table's data copy and moves to the next
                            // table.
                            if (exception != null)
                            {
                                selectedTableLoop.CurrentStatus = exception.Message;
                                selectedTableLoop.CurrentStatusDetails = RetrieveInnerExceptions(exception);
                                continue;
                            }
                        }

                        //Copy the Data to the Target Table 
                        SqlDataAdapter adapter = new SqlDataAdapter(String.Format("Select * from {0}", selectedTableLoop.Name), connSource);
                        // Allows the source SELECT six minutes before the command times out.
                        adapter.SelectCommand.CommandTimeout = 360;
                        // Counts rows first through the SMO source connection to choose between
                        // one full fill and paged fills.
                        int numRows = (int)srcConnection.ExecuteScalar(String.Format("Select count(*) from {0}", selectedTableLoop.Name));
                        // FillSchema builds the DataTable's columns and keys under the table's
                        // name before any rows arrive; the later Fill calls add rows to that same
                        // DataTable.
                        adapter.FillSchema(dataSetTables, SchemaType.Source, selectedTableLoop.Name);
                        selectedTableLoop.CurrentStatus = "Loading Source Data...";

                        try
                        {
                            // Tables under 1000 rows load in one Fill; larger ones load 1000 rows
                            // per call so the status can show progress.
                            if (numRows < 1000)
                            {
                                adapter.Fill(dataSetTables, selectedTableLoop.Name);
                            }
                            else
                            {
                                // Each page goes into the same DataTable, so the whole table is in
                                // memory before copying. Example with 2500 rows: fills return
                                // 1000, 1000, 500, then 0, and the status reads 1000, 2000, 2500,
                                // 2500 before the loop ends.
                                int rowsRetreivedTest = 0;
                                int startRec = 0;
                                int numRowsProcessed = 0;
                                do 
                                {
                                    rowsRetreivedTest = adapter.Fill(dataSetTables, startRec, 1000, selectedTableLoop.Name);
                                    numRowsProcessed += rowsRetreivedTest;
                                    selectedTableLoop.CurrentStatus = string.Format("Loading Source Data...{0} Rows", numRowsProcessed.ToString());
                                    startRec = numRowsProcessed;
                                } while (rowsRetreivedTest > 0);
                            }
                        }
                        catch (Exception e)
                        {
                            // Drops any partly loaded rows before the error reaches the per-table
                            // catch, which records it and moves on to the next table.
                            dataSetTables.Tables[selectedTableLoop.Name].Rows.Clear();
                            throw e;
                        }
                        // Deleting makes sense only for a table that already existed; a table just
                        // created by CopyTable starts empty.
                        if (selectedTableLoop.DeleteRows && !(tableMatchType == TableMatchType.SourceTableExistsOnly))
                        {
                            selectedTableLoop.CurrentStatus = "Deleting target table rows...";
                            Table selectedTargetTable = targetServer.Databases[databaseCopyModel.DestinationDatabase.DatabaseName].Tables[selectedTableLoop.MappingTableName];
                            // Foreign keys from tables that reference the target are scripted and
                            // dropped first so the delete is not blocked; their scripts are kept
                            // for replay after the loop.
                            foreignKeysDropScripts.AddRange(DropForeignKeys(targetServer.Databases[databaseCopyModel.DestinationDatabase.DatabaseName],
                                selectedTargetTable, false));
                            // DeleteData closes connTarget in its finally block; CopyData reopens
                            // it when needed.
                            int rowsDeleted = DeleteData(connTarget, selectedTableLoop.MappingTableName, out exception);
                            if (exception != null)
                            {
                                selectedTableLoop.CurrentStatus = exception.Message;
                                selectedTableLoop.CurrentStatusDetails = RetrieveInnerExceptions(exception);
                                continue;
                            }
                            selectedTableLoop.CurrentStatus = String.Format("Success - {0} Rows Deleted", rowsDeleted.ToString());
                        }
                        selectedTableLoop.CurrentStatus = "Copying Data...";
                        // CopyData returns -1 on failure and the row count otherwise; identity
                        // values are kept only when the table asks for it.
                        returnArgs.RowsCopied = CopyData(connTarget, dataSetTables.Tables[selectedTableLoop.Name], selectedTableLoop.MappingTableName, selectedTableLoop.EnableIdentityInsert, out exception);
                        // Frees the loaded rows once they are written; the column schema stays in
                        // the DataSet.
                        dataSetTables.Tables[selectedTableLoop.Name].Rows.Clear();
                        if (returnArgs.RowsCopied < 0)
                        {
                            selectedTableLoop.CurrentStatus = exception.Message;
                            selectedTableLoop.CurrentStatusDetails = RetrieveInnerExceptions(exception);
                        }
                        else
                        {
                            selectedTableLoop.CurrentStatus = string.Format("Success - {0} Rows copied.", returnArgs.RowsCopied.ToString());
                        }
                    }
                    catch (Exception er)
                    {
                        // Any per-table failure is logged to the console and recorded on that
                        // table, and the loop continues with the next table.
                        Console.WriteLine(er.ToString());
                        selectedTable.CurrentStatus = er.Message;
                        selectedTableLoop.CurrentStatusDetails = RetrieveInnerExceptions(er);
                    }
                }

                Exception[] exceptions = new Exception[] { };

                // Runs after every table is loaded, so rows are not checked against foreign keys
                // while tables fill in list order.
                Microsoft.SqlServer.Management.Smo.ForeignKey[] foreignKeys = CreateForeignKeys(databaseCopyModel, sourceServer.Databases[databaseCopyModel.SourceDatabase.DatabaseName],
                        targetServer.Databases[databaseCopyModel.DestinationDatabase.DatabaseName], out exceptions);
                // Each foreign key failure becomes one summary row carrying its message and inner
                // messages.
                foreach (Exception exceptionLoop in exceptions)
                {
                    CopyRowsSummaryData rowsSummary = new CopyRowsSummaryData();
                    rowsSummary.Header = "Error creating Foreign Key";
                    rowsSummary.SubHeader = exceptionLoop.Message;
                    rowsSummary.SummaryText = RetrieveInnerExceptions(exceptionLoop);
                    returnArgs.SummaryRows.Add(rowsSummary);
                }
                List<Exception> foreignKeyExceptions = new List<Exception>();
                // Replays the saved drop scripts; each statement that fails is added as a summary
                // row under the same header.
                if(!ExecuteScripts(connTarget, foreignKeysDropScripts, out foreignKeyExceptions))
                {
                    foreach (Exception exceptionLoop in foreignKeyExceptions)
                    {
                        CopyRowsSummaryData rowsSummary = new CopyRowsSummaryData();
                        rowsSummary.Header = "Error creating Foreign Key";
                        rowsSummary.SummaryText = RetrieveInnerExceptions(exceptionLoop);
                        returnArgs.SummaryRows.Add(rowsSummary);
                    }
                }

                return returnArgs;
            }
            catch (Exception ex)
            {
                // Reached when setup or the post-loop steps throw; the error goes to the caller
                // through the out exception and, if one was in progress, onto the current table.
                exception = ex;
                if (selectedTable != null)
                {
                    selectedTable.CurrentStatus = ex.Message;
                    if (ex.InnerException != null)
                    {
                        selectedTable.CurrentStatusDetails = ex.InnerException.Message;
                    }
                }
            }
            finally
            {
                // Both connections are closed whatever happened; returnArgs is then returned with
                // everything gathered so far.
                if (connSource != null)
                    connSource.Close();
                if (connTarget != null)
                    connTarget.Close();
            }
            return returnArgs;
        }

        /// <summary>
        /// Reads EnumForeignKeys on the table and treats column 1 of each row as the name of a
        /// table in database. Every foreign key on that table is scripted and dropped. Tables whose
        /// scripts are not empty add them to the returned list.
        /// </summary>
        public static List<StringCollection> DropForeignKeys(Database database, Table table, bool enable)
        {
            List<StringCollection> foreignKeyScriptColl = new List<StringCollection>();
            StringCollection strCollForeignKey = new StringCollection();
            DataTable dtFks = table.EnumForeignKeys();

            foreach (DataRow row in dtFks.Rows)
            {
                ForeignKeyCollection fks = database.Tables[row.ItemArray[1].ToString()].ForeignKeys;
                for (int i = 0; i < fks.Count; i++)
                {
                    strCollForeignKey = fks[i].Script();
                    fks[i].Drop();
                }
                if (strCollForeignKey.Count > 0)
                {
                    database.Tables[row.ItemArray[1].ToString()].Alter();
                    foreignKeyScriptColl.Add(strCollForeignKey);
                }
            }

            return foreignKeyScriptColl;
        }

        /// <summary>
        /// Finds the table's primary-key index, scripts it, then disables it; with no primary key
        /// it returns an empty collection and changes nothing. The script is what EnablePrimaryKey
        /// replays.
        /// </summary>
        private StringCollection DisablePrimaryKey(Table table)
        {
            StringCollection scriptColl = new StringCollection();
            Index pkIndex = (from Index index in table.Indexes where index.IndexKeyType == IndexKeyType.DriPrimaryKey select index).SingleOrDefault();
            if (pkIndex != null)
            {
                scriptColl = pkIndex.Script();
                pkIndex.Disable();
            }
            return scriptColl;
        }

        /// <summary>
        /// Sends each script collection to SMO as one call, with ContinueOnError so later
        /// statements still run after one fails.
        /// </summary>
        private void RunScripts(Database database, List<StringCollection> scripts)
        {
            foreach (var stringCollection in scripts)
            {
                database.ExecuteNonQuery(stringCollection, ExecutionTypes.ContinueOnError);
            }
        }

        /// <summary>
        /// Runs each saved statement in order; there is no catch, so the first failure stops the
        /// rest and propagates.
        /// </summary>
        private void EnablePrimaryKey(Database database, StringCollection scriptColl)
        {
            foreach (String script in scriptColl)
            {
                database.ExecuteNonQuery(script);
            }
        }

        /// <summary>
        /// Removes every row of the target table and returns the rows affected, 0 for an empty
        /// table, or -1 with exception set. The connection is always closed on exit, so callers
        /// must not expect it to stay open.
        /// </summary>
        public static int DeleteData(SqlConnection connTarget, string targetTableName, out Exception exception)
        {
            exception = null;
            SqlCommand cmdTarget = new SqlCommand();
            cmdTarget.Connection = connTarget;
            cmdTarget.CommandType = CommandType.Text;

            try
            {
                if (connTarget.State != ConnectionState.Open)
                    connTarget.Open();
                cmdTarget.CommandText = String.Format("Delete from {0}", targetTableName);
                // Gives the unfiltered delete six minutes on large tables.
                cmdTarget.CommandTimeout = 360;
                return cmdTarget.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                exception = e;
                return -1;
            }
            finally
            {
                connTarget.Close();
            }
        }

        /// <summary>
        /// Runs one statement and returns the rows affected, or -1 with exception set; it opens the
        /// connection if needed and always closes it.
        /// </summary>
        internal static int ExecuteScript(SqlConnection connTarget, string script, out Exception exception)
        {
            exception = null;
            SqlCommand cmdTarget = new SqlCommand();
            cmdTarget.Connection = connTarget;
            cmdTarget.CommandType = CommandType.Text;

            try
            {
                if (connTarget.State != ConnectionState.Open)
                    connTarget.Open();
                cmdTarget.CommandText = script;
                return cmdTarget.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                exception = e;
                return -1;
            }
            finally
            {
                connTarget.Close();
            }
        }

        /// <summary>
        /// Runs every statement of every collection in order, going on after failures and
        /// collecting each exception. Returns true only when none failed, which includes an empty
        /// list.
        /// </summary>
        internal static bool ExecuteScripts(SqlConnection connTarget, List<StringCollection> scripts, out List<Exception> exceptions)
        {
            Exception exception = null;
            exceptions = new List<Exception>();
            foreach (StringCollection stringCollection in scripts)
            {
                foreach (string script in stringCollection)
                {
                    // ExecuteScript resets its out exception at the start, so this check only sees
                    // the failure of this statement.
                    ExecuteScript(connTarget, script, out exception);
                    if (exception != null)
                    {
                        exceptions.Add(exception);
                    }
                }
            }
            return exceptions.Count == 0 ? true : false;
        }

        /// <summary>
        /// Bulk-inserts every row of sourceTable into targetTableName and returns how many rows
        /// were sent, or -1 with exception set. With no ColumnMappings set, SqlBulkCopy matches
        /// columns by ordinal, so source and target column order must line up.
        /// </summary>
        internal static int CopyData(SqlConnection connTarget, DataTable sourceTable, string targetTableName, bool enableIdentityInsert, out Exception exception)
        {
            exception = null;

            try
            {
                SqlBulkCopy bulkCopy;
                if (enableIdentityInsert)
                {
                    // KeepIdentity writes the source identity values as they are; without it the
                    // target generates new ones. The null argument means no outside transaction.
                    bulkCopy = new SqlBulkCopy(connTarget, SqlBulkCopyOptions.KeepIdentity, null);
                }
                else
                {
                    bulkCopy = new SqlBulkCopy(connTarget);
                }

                bulkCopy.DestinationTableName = targetTableName;
                bulkCopy.BulkCopyTimeout = 360;
                // Rows are copied into an array before the connection opens; an empty table sends
                // nothing and returns 0.
                var rows = sourceTable.Rows.Cast<DataRow>().ToArray();
                if (connTarget.State != ConnectionState.Open)
                    connTarget.Open();

                bulkCopy.WriteToServer(rows);
                return rows.Length;
            }
            catch (Exception e)
            {
                exception = e;
                return -1;
            }
            finally
            {
                // Always closes the connection, even after a successful write.
                connTarget.Close();
            }
        }

        /// <summary>
        /// Tries to create the database and ignores every failure, so callers carry on whether or
        /// not it now exists.
        /// </summary>
        internal static void CreateDatabase(Database database)
        {
            try
            {
                database.Create();
            }
            catch(Exception)
            {

            }
        }

        /// <summary>
        /// For each selected table, copies each source foreign key onto the mapped target table,
        /// replacing the source table name with the target name inside the key name. If the
        /// referenced table is also selected, the reference and name follow its mapping. Example:
        /// FK_Orders_Customers with Orders→Orders2 and Customers→Customers2 becomes
        /// FK_Orders2_Customers2 referencing Customers2.
        /// </summary>
        public Microsoft.SqlServer.Management.Smo.ForeignKey[] CreateForeignKeys(DatabaseCopyModel databaseCopyModel, Database sourceDatabase, Database targetDatabase, out Exception[] exceptions)
        {
            exceptions = new Exception[] { };

            List<Exception> exceptionsList = new List<Exception>();
            List<Microsoft.SqlServer.Management.Smo.ForeignKey> createdForeignKeys = new List<Microsoft.SqlServer.Management.Smo.ForeignKey>();

            foreach (TableInfo selectedTable in databaseCopyModel.SelectedTables)
            {
                Table sourceTable = sourceDatabase.Tables[selectedTable.Name];
                Table targetTable = targetDatabase.Tables[selectedTable.MappingTableName];
                // The catch wraps one table's keys, so the first failing key skips that table's
                // remaining keys while later tables still get theirs.
                try
                {
                    foreach (Microsoft.SqlServer.Management.Smo.ForeignKey foreignKey in sourceTable.ForeignKeys)
                    {
                        // Replace changes every occurrence of the source table name in the key
                        // name, not only the first.
                        Microsoft.SqlServer.Management.Smo.ForeignKey newForeignKey = new Microsoft.SqlServer.Management.Smo.ForeignKey(targetTable, foreignKey.Name.Replace(sourceTable.Name, targetTable.Name));
                        foreach (Microsoft.SqlServer.Management.Smo.ForeignKeyColumn foreignKeyColumn in foreignKey.Columns)
                        {
                            newForeignKey.Columns.Add(new Microsoft.SqlServer.Management.Smo.ForeignKeyColumn(newForeignKey, foreignKeyColumn.Name, foreignKeyColumn.ReferencedColumn));
                        }
                        newForeignKey.DeleteAction = foreignKey.DeleteAction;
                        newForeignKey.IsChecked = foreignKey.IsChecked;
                        newForeignKey.IsEnabled = foreignKey.IsEnabled;
                        string referencedTableName = foreignKey.ReferencedTable;
                        // SingleOrDefault throws if two selected entries share a name; the
                        // table-level catch records it.
                        TableInfo referencedTable = (from t in databaseCopyModel.SelectedTables where (t.Name == referencedTableName) select t).SingleOrDefault();
                        if (referencedTable != null)
                        {
                            newForeignKey.Name = newForeignKey.Name.Replace(foreignKey.ReferencedTable, referencedTable.MappingTableName);
                            newForeignKey.ReferencedTable = referencedTable.MappingTableName;
                        }
                        else
                        {
                            // A referenced table that is not in the selection keeps its original
                            // name, so it must already exist in the target.
                            newForeignKey.ReferencedTable = foreignKey.ReferencedTable;
                        }
                        newForeignKey.ReferencedTableSchema = foreignKey.ReferencedTableSchema;
                        newForeignKey.UpdateAction = foreignKey.UpdateAction;
                        targetTable.ForeignKeys.Add(newForeignKey);
                        // The key is added to the result before Create runs, so the returned array
                        // can include a key whose creation threw.
                        createdForeignKeys.Add(newForeignKey);
                        newForeignKey.Create();
                    }
                }
                catch (Exception ex)
                {
                    exceptionsList.Add(ex);
                }
            }

            // exceptions stays an empty array, not null, when every key was created.
            if (exceptionsList.Count > 0)
            {
                exceptions = exceptionsList.ToArray();
            }

            var sqlForeignKeys = createdForeignKeys.ToArray();

            return sqlForeignKeys;
        }

        /// <summary>
        /// Builds an SMO table definition in memory named newTableName, with the source's columns,
        /// indexes and triggers, then creates it in one call. Index and trigger names swap the
        /// source table name for the new one, so IX_Orders_Date becomes IX_Orders2_Date. Foreign
        /// keys are left to CreateForeignKeys. On failure the uncreated Table object is returned
        /// with exception set.
        /// </summary>
        private Table CopyTable(Database database, Table sourceTable, string newTableName, out Exception exception)
        {
            exception = null;
            Table table = new Table(database, newTableName);
            foreach (Column column in sourceTable.Columns)
            {
                // The new column takes the source column's SMO DataType directly, so no type
                // mapping happens here.
                Column newColumn = new Column(table, column.Name, column.DataType);
                if (column.Computed)
                {
                    newColumn.Computed = true;
                    newColumn.ComputedText = column.ComputedText;
                }

                if (column.Identity)
                {
                    newColumn.Identity = true;
                    newColumn.IdentityIncrement = column.IdentityIncrement;
                    newColumn.IdentitySeed = column.IdentitySeed;
                }
                newColumn.Default = column.Default;
                newColumn.Nullable = column.Nullable;

                table.Columns.Add(newColumn);
            }

            foreach (Index index in sourceTable.Indexes)
            {
                Index newIndex = new Index(table, index.Name.Replace(sourceTable.Name, newTableName));
                // Copying the key type carries primary-key and unique-key status over to the new
                // index.
                newIndex.IndexKeyType = index.IndexKeyType;
                foreach (IndexedColumn indexedColumn in index.IndexedColumns)
                {
                    newIndex.IndexedColumns.Add(new IndexedColumn(newIndex, indexedColumn.Name, indexedColumn.Descending));
                }
                newIndex.IsClustered = index.IsClustered;               
                table.Indexes.Add(newIndex);
            }

            foreach (Trigger trigger in sourceTable.Triggers)
            {
                Trigger newTrigger = new Trigger(table, trigger.Name.Replace(sourceTable.Name, newTableName));
                // TextMode and TextBody carry the trigger's SQL definition over to the new table.
                newTrigger.TextMode = trigger.TextMode;
                newTrigger.Insert = trigger.Insert;
                newTrigger.Update = trigger.Update;
                newTrigger.InsertOrder = trigger.InsertOrder;
                newTrigger.TextBody = trigger.TextBody;
                newTrigger.ImplementationType = trigger.ImplementationType;
                table.Triggers.Add(newTrigger);
            }

            try
            {
                // Create sends the table together with its pending indexes and triggers to the
                // server.
                table.Create();
                return table;
            }
            catch (Exception ex)
            {
                exception = ex;
                return table;
            }
        }

        /// <summary>
        /// Lists the database's tables as TableInfo objects, skipping names in IgnoredTables.Items,
        /// and returns the count or -1 with exception set. A database that is not found is created
        /// first, and CreateDatabase ignores its own errors.
        /// </summary>
        private int GetTables(Server server, string databaseName, out TableInfo[] tables, out Exception exception)
        {
            tables = null;
            exception = null;
            try
            {
                Database database = server.Databases[databaseName];
                if (database == null)
                {
                    database = new Database(server, databaseName);
                    CreateDatabase(database);
                }
                List<TableInfo> tablesList = new List<TableInfo>();
                foreach (Table table in database.Tables)
                {
                    if (!IgnoredTables.Items.Contains(table.Name))
                    {
                        TableInfo tableInfo = new TableInfo(table.Name);
                        tablesList.Add(tableInfo);
                    }
                }

                tables = tablesList.ToArray();
                return tablesList.Count;
            }
            catch (Exception e)
            {
                try
                {
                    if (server.ConnectionContext.IsOpen)
                        server.ConnectionContext.Disconnect();
                }
                catch
                {
                }
                exception = e;
                return -1;
            }
        }

        /// <summary>
        /// Picks the source or target database name to match serverDirection. For the source, it
        /// marks each table in the model's selection and copies its DeleteRows and
        /// EnableIdentityInsert flags. First throws when a selected name is not among the listed
        /// tables, so the listing must succeed and contain every selected table.
        /// </summary>
        internal int GetTables(DatabaseCopyModel databaseCopyModel, ServerDirectionType serverDirection, out TableInfo[] tables, out Exception exception)
        {
            exception = null;
            Server server = GetServer(databaseCopyModel, serverDirection, out exception);
            string databaseName = serverDirection == ServerDirectionType.Source ? databaseCopyModel.SourceDatabase.DatabaseName : databaseCopyModel.DestinationDatabase.DatabaseName;
            int numRecs = this.GetTables(server, databaseName, out tables, out exception);

            if(serverDirection == ServerDirectionType.Source)
            {
                foreach (TableInfo selectedTable in databaseCopyModel.SelectedTables)
                {
                    TableInfo tableInfo = tables.First(table => table.Name == selectedTable.Name);
                    if (tableInfo != null)
                    {
                        tableInfo.Selected = true;
                        tableInfo.DeleteRows = selectedTable.DeleteRows;
                        tableInfo.EnableIdentityInsert = selectedTable.EnableIdentityInsert; 
                    }
                }
            }
            return numRecs;
        }

        /// <summary>
        /// Attempts a SQL-authentication login and reports only success or failure; all exceptions
        /// become false. Any open connection is closed in the finally block, and errors from that
        /// close are ignored.
        /// </summary>
        public bool TestConnection(string serverConnection, string userID, string password)
        {
            Server server = null;
            try
            {
                server = new Server(serverConnection);
                server.ConnectionContext.LoginSecure = false;
                server.ConnectionContext.Login = userID;
                server.ConnectionContext.Password = password;
                server.ConnectionContext.Connect();
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                try
                {
                    if (server != null)
                    {
                        if (server.ConnectionContext.IsOpen)
                            server.ConnectionContext.Disconnect();
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Same test as above but with Windows authentication, so no user name or password is
        /// given.
        /// </summary>
        public bool TestConnection(string serverConnection)
        {
            Server server = null;
            try
            {
                server = new Server(serverConnection);
                server.ConnectionContext.LoginSecure = true;
                server.ConnectionContext.Connect();
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                try
                {
                    if (server != null)
                    {
                        if (server.ConnectionContext.IsOpen)
                            server.ConnectionContext.Disconnect();
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Returns a connected Server using SQL authentication; connection errors propagate, and
        /// the caller must disconnect it.
        /// </summary>
        public Server ConnectServer(string serverConnection, string userID, string password)
        {
            Server server = new Server(serverConnection);
            server.ConnectionContext.LoginSecure = false;
            server.ConnectionContext.Login = userID;
            server.ConnectionContext.Password = password;
            server.ConnectionContext.Connect();
            return server;
        }

        /// <summary>
        /// Windows-authentication version of ConnectServer; the caller owns the returned
        /// connection.
        /// </summary>
        public Server ConnectServer(string serverConnection)
        {
            Server server = new Server(serverConnection);
            server.ConnectionContext.LoginSecure = true;
            server.ConnectionContext.Connect();
            return server;
        }

        /// <summary>
        /// Builds a Server for the source or target from the model's name and authentication
        /// settings without calling Connect. Returns null with exception set if construction fails.
        /// </summary>
        public Server GetServer(DatabaseCopyModel databaseCopyModel, ServerDirectionType serverDirection, out Exception exception)
        {
            exception = null;
            SqlConnectionInfo connectionInfo = null;
            Server server = null;

            try
            {
                if (serverDirection == ServerDirectionType.Source)
                {
                    // Windows authentication passes only the server name; the other branch also
                    // passes the stored user name and password.
                    if (databaseCopyModel.SourceDatabase.DatabaseAuthentication == DatabaseAuthenticationType.Windows)
                    {
                        connectionInfo = new SqlConnectionInfo(databaseCopyModel.SourceDatabase.ServerName);
                    }
                    else
                    {
                        connectionInfo = new SqlConnectionInfo(databaseCopyModel.SourceDatabase.ServerName, databaseCopyModel.SourceDatabase.UserName, databaseCopyModel.SourceDatabase.Password);
                    }
                }
                else
                {
                    if (databaseCopyModel.DestinationDatabase.DatabaseAuthentication == DatabaseAuthenticationType.Windows)
                    {
                        connectionInfo = new SqlConnectionInfo(databaseCopyModel.DestinationDatabase.ServerName);
                    }
                    else
                    {
                        connectionInfo = new SqlConnectionInfo(databaseCopyModel.DestinationDatabase.ServerName, databaseCopyModel.DestinationDatabase.UserName, databaseCopyModel.DestinationDatabase.Password);
                    }
                }
                ServerConnection connection = new ServerConnection(connectionInfo);
                server = new Server(connection);
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            return server;
        }

        /// <summary>
        /// Returns a new, unopened connection for the source or target. The catalog is always set
        /// for the source, and for the target only when it is an existing database, since a new one
        /// does not exist yet. ConnectTimeout is 30 seconds.
        /// </summary>
        internal static SqlConnection GetSqlConnection(DatabaseCopyModel databaseCopyModel, ServerDirectionType serverDirection)
        {
            SqlConnection conn = new SqlConnection();
            SqlConnectionStringBuilder sb = new SqlConnectionStringBuilder();
            sb.DataSource = serverDirection == ServerDirectionType.Source ? databaseCopyModel.SourceDatabase.ServerName : databaseCopyModel.DestinationDatabase.ServerName;
            if ((serverDirection == ServerDirectionType.Target && !databaseCopyModel.DestinationDatabase.NewDatabase) ||
                serverDirection == ServerDirectionType.Source)
            {
                sb.InitialCatalog = serverDirection == ServerDirectionType.Source ? databaseCopyModel.SourceDatabase.DatabaseName : databaseCopyModel.DestinationDatabase.DatabaseName;
            }
            sb.ConnectTimeout = 30;
            DatabaseAuthenticationType databaseAuthenticationType = serverDirection == ServerDirectionType.Source ? databaseCopyModel.SourceDatabase.DatabaseAuthentication : databaseCopyModel.DestinationDatabase.DatabaseAuthentication;
            if (databaseAuthenticationType == DatabaseAuthenticationType.Windows)
            {
                sb.IntegratedSecurity = true;
            }
            else
            {
                sb.IntegratedSecurity = false;
                sb.UserID = serverDirection == ServerDirectionType.Source ? databaseCopyModel.SourceDatabase.UserName : databaseCopyModel.DestinationDatabase.UserName;
                sb.Password = serverDirection == ServerDirectionType.Source ? databaseCopyModel.SourceDatabase.Password : databaseCopyModel.DestinationDatabase.Password;
            }
            conn.ConnectionString = sb.ConnectionString;
            return conn;
        }

        /// <summary>
        /// Maps a .NET type name to an SMO DataType by matching type.ToString(), so a Type or its
        /// full-name string both work. Strings: -1 gives nvarchar(255), 50 gives nvarchar(50), and
        /// 8000 gives nvarchar(max).
        /// </summary>
        public static Microsoft.SqlServer.Management.Smo.DataType SQLGetType(object type, int columnSize, int numericPrecision, int numericScale)
        {
            switch (type.ToString())
            {
                case "System.String":
                        if (columnSize > 4000)
                        {
                            return Microsoft.SqlServer.Management.Smo.DataType.NVarCharMax;
                        }
                        else
                        {
                            return Microsoft.SqlServer.Management.Smo.DataType.NVarChar(columnSize == -1 ? 255 : Math.Min(columnSize, 4000));
                        }
                // Decimals map by scale, then precision: (18,2) gives Real, (12,0) gives BigInt,
                // (5,0) gives Int.
                case "System.Decimal":
                    if (numericScale > 0)                                                                   //Real
                        return Microsoft.SqlServer.Management.Smo.DataType.Real;
                    else if (numericPrecision > 10)
                        return Microsoft.SqlServer.Management.Smo.DataType.BigInt;
                    else
                        return Microsoft.SqlServer.Management.Smo.DataType.Int;
                case "System.Double":
                case "System.Single":
                    return Microsoft.SqlServer.Management.Smo.DataType.Real;
                case "System.Int64":
                    return Microsoft.SqlServer.Management.Smo.DataType.BigInt;
                case "System.Int16":
                case "System.Int32":
                    return Microsoft.SqlServer.Management.Smo.DataType.Int;
                case "System.DateTime":
                    return Microsoft.SqlServer.Management.Smo.DataType.DateTime;
                case "System.Guid":
                    return Microsoft.SqlServer.Management.Smo.DataType.UniqueIdentifier;
                case "System.Byte[]":
                    return Microsoft.SqlServer.Management.Smo.DataType.VarBinaryMax;
                case "System.Byte":
                case "System.Boolean":
                    return Microsoft.SqlServer.Management.Smo.DataType.Bit;
                // Any type without a case throws, naming that type in the message.
                default:
                    throw new Exception(type.ToString() + " not implemented.");
            }
        }

        /// <summary>
        /// Reads size, precision and scale from a schema row; any value that does not parse,
        /// including an empty DBNull string, stays 0, so a decimal without precision maps to Int.
        /// </summary>
        public static Microsoft.SqlServer.Management.Smo.DataType SQLGetType(DataRow schemaRow)
        {
            int columnsize = 0, numericPrecision = 0, numericScale = 0;
            int.TryParse(schemaRow["ColumnSize"].ToString(), out columnsize);
            int.TryParse(schemaRow["NumericPrecision"].ToString(), out numericPrecision);
            int.TryParse(schemaRow["NumericScale"].ToString(), out numericScale);
            return SQLGetType(schemaRow["DataType"].ToString(), columnsize, numericPrecision, numericScale);
        }
        
        /// <summary>
        /// Passes fixed precision 10 and scale 2, so every decimal column maps to Real.
        /// DataColumn.MaxLength is -1 when unset, which gives nvarchar(255) for strings.
        /// </summary>
        public static Microsoft.SqlServer.Management.Smo.DataType SQLGetType(DataColumn column)
        {
            return SQLGetType(column.DataType, column.MaxLength, 10, 2);
        }
    }
}

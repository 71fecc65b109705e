/*
 * Copies tables and rows from a Microsoft Access file, read through the ACE OLE DB provider, into
 * SQL Server through SMO and SMOHelper. GetTables lists the user tables for selection and
 * reapplies saved choices, and IsDatabaseInfoValid only tries to open the file. CopyRows drives
 * the copy: for each selected table it asks TableExistAndMatch whether the target exists, builds a
 * missing table with CopyTable (which calls GetIndexes) and gathers its keys from
 * CreateForeignKeys, then loads the source rows into one shared DataSet, optionally empties the
 * target and bulk copies through SMOHelper.CopyData. Foreign keys are created only after the table
 * loop, and GetIndexes and CreateForeignKeys close the shared source connection when they finish,
 * so later steps reopen it or let the data adapter open it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using System.Data;
using PriraVik.DatabaseCopy.Business.Models;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;
using System.Collections.Specialized;
using PriraVik.DatabaseCopy.Data.Enums;
using System.Data.SqlClient;

namespace PriraVik.DatabaseCopy.Data
{
    public class MSAccess
    {
        /// <summary>
        /// Used as the Provider value in the three connection strings built in this class:
        /// GetTables, GetOleDBConnection and IsDatabaseInfoValid.
        /// </summary>
        private string MSAccessProvider = "Microsoft.ACE.OLEDB.12.0";

        /// <summary>
        /// Get all tables and views from source server/database
        /// </summary>
        /// <param name="databaseCopyModel"></param>
        /// <param name="serverDirection"></param>
        /// <param name="tables"></param>
        /// <param name="exception"></param>
        /// <returns></returns>
        public int GetTables(DatabaseCopyModel databaseCopyModel, ServerDirectionType serverDirection, out TableInfo[] tables, out Exception exception)
        {
            List<TableInfo> tablelist = new List<TableInfo>();
            tables = null;
            exception = null;

            // For Access, the ServerName of the chosen side is the database file, and it becomes
            // the Data Source of the connection string.
            string serverName = (serverDirection == ServerDirectionType.Source ? databaseCopyModel.SourceDatabase.ServerName : databaseCopyModel.DestinationDatabase.ServerName);
            string password = (serverDirection == ServerDirectionType.Source ? databaseCopyModel.SourceDatabase.Password : databaseCopyModel.DestinationDatabase.Password);
            string username = (serverDirection == ServerDirectionType.Source ? databaseCopyModel.SourceDatabase.UserName : databaseCopyModel.DestinationDatabase.UserName);
            // QuoteValue protects the path and password from splitting the string, so a password
            // a;b is written as "a;b" rather than ending the entry at the semicolon.
            string connectionString = string.Format("Provider={0};Data Source={1};Jet OLEDB:Database Password={2}", MSAccessProvider, QuoteValue(serverName), QuoteValue(password));

            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                OleDbCommand command = null;
                OleDbDataReader dataReader = null;

                try
                {
                    // A failure to open goes to the catch blocks below, which return -1 and set
                    // exception.
                    connection.Open();

                    // Get all the tables from the DB
                    DataTable dt = connection.GetSchema("tables");

                    foreach (DataRow row in dt.Rows)
                    {
                        // Names starting with MSys are Access's own system tables. They are
                        // skipped along with the names in IgnoredTables.Items, and the first read
                        // of Items seeds its default ignore list.
                        if (!(row[2].ToString().StartsWith("MSys"))) // Don't show the Internal MS System Tables
                        {
                            if (!IgnoredTables.Items.Contains(row[2].ToString()))
                            {
                                TableInfo tableInfo = new TableInfo(row[2].ToString());// select TABLE_NAME (index 2) from schema table
                                tablelist.Add(tableInfo);
                            }
                        }
                    }

                    // Convert to Array
                    tables = tablelist.ToArray();

                    // Now check to see if the previous settings of the jobs item selection match the tables that came from the database.
                    // This occurs when saving a job and then opening it up again.
                    foreach (TableInfo selectedTable in databaseCopyModel.SelectedTables)
                    {
                        // Saved selections are matched by table name. A saved entry whose table no
                        // longer exists is dropped silently, and a match gets Selected plus the
                        // saved DeleteRows and EnableIdentityInsert flags.
                        TableInfo tableInfo = tables.FirstOrDefault(table => table.Name == selectedTable.Name);
                        if (tableInfo != null)
                        {
                            tableInfo.Selected = true;
                            tableInfo.DeleteRows = selectedTable.DeleteRows;
                            tableInfo.EnableIdentityInsert = selectedTable.EnableIdentityInsert;
                        }
                    }
                    // Returns the number of listed tables. A value of 0 means the file has no user
                    // tables left after filtering, while -1 marks a failure and comes with
                    // exception set.
                    return tablelist.Count;
                }
                catch (OleDbException ex)
                {
                    // An OleDbException can carry several provider errors. They are joined with
                    // commas into one message so none is lost.
                    List<string> errors = new List<string>();
                    for (int i = 0; i < ex.Errors.Count; i++)
                    {
                        errors.Add(ex.Errors[i].ToString());
                    }
                    exception = new Exception(string.Join(",", errors.ToArray()));
                    return -1;
                }
                catch (Exception ex)
                {
                    exception = ex;
                    return -1;
                }
                finally
                {
                    // ConnectionState.Closed is 0, so any other state counts as open and the
                    // connection is closed before the using block disposes it.
                    if (connection.State > 0)
                        connection.Close();
                    if (command != null)
                        command.Dispose();
                    if (dataReader != null)
                        dataReader.Close();
                }
            }
        }

        /// <summary>
        /// Copy the data/rows from the source database tables to the target database tables
        /// </summary>
        /// <param name="databaseCopyModel"></param>
        /// <param name="exception"></param>
        /// <returns></returns>
        public CopyRowsReturnArgs CopyRows(DatabaseCopyModel databaseCopyModel, out Exception exception)
        {
            exception = null;
            OleDbConnection connSource = null;
            SqlConnection connTarget = null;
            CopyRowsReturnArgs copyRowsReturnArgs = new CopyRowsReturnArgs();
            // Tracks the table being worked on, so the outer catch can write a failure onto that
            // table's status.
            TableInfo tableInfoError = null;

            try
            {
                // A single DataSet serves every table. Each table's DataTable is kept under its
                // source name, and its rows are cleared after each copy so memory does not build
                // up across tables.
                DataSet ds = new DataSet();
                // Holds the StringCollections returned by SMOHelper.DropForeignKeys for tables
                // that were emptied. They are passed to SMOHelper.ExecuteScripts after all tables
                // are copied.
                List<StringCollection> destinationForeignKeys = new List<StringCollection>();
                // Foreign keys of newly created tables are held here and created after the loop.
                // That way a key whose referenced table comes later in the selection can still be
                // created, and the inserted rows are not checked against it.
                List<ForeignKey> allForeignKeysToCreate = new List<ForeignKey>();

                // Create the connections
                connSource = GetOleDBConnection(databaseCopyModel, ServerDirectionType.Source);
                // The source stays open for the loop, though helper calls inside the loop may
                // close it again.
                connSource.Open();

                // The SMO Server for the target is built on connTarget, so SMO lookups and table
                // creation use the same target connection as the data copy.
                connTarget = SMOHelper.GetSqlConnection(databaseCopyModel, ServerDirectionType.Target);
                ServerConnection connection = SmoConnection.For(connTarget);
                Server serverTarget = new Server(connection);

                // Create a new destination database if it doesn't exist
                if (databaseCopyModel.DestinationDatabase.NewDatabase)
                {
                    if (databaseCopyModel.DestinationDatabase.Driver == DriverType.SQLServer)
                    {
                        Database targetDatabase = new Database(serverTarget, databaseCopyModel.DestinationDatabase.DatabaseName);
                        SMOHelper.CreateDatabase(targetDatabase);
                    }
                    // Once created (here or when the wizard listed its tables), the target
                    // connection names the new database.
                    connTarget.ConnectionString = new SqlConnectionStringBuilder(connTarget.ConnectionString) { InitialCatalog = databaseCopyModel.DestinationDatabase.DatabaseName }.ConnectionString;
                }

                // Opened only when not already open, because opening an open SqlConnection throws
                // InvalidOperationException.
                if (connTarget.State != ConnectionState.Open)
                    connTarget.Open();
                // The value is in seconds and applies to statements SMO issues through this
                // ServerConnection.
                connection.StatementTimeout = 600; // 10 minutes should be enough 

                // Check each table
                foreach (TableInfo tableInfo in databaseCopyModel.SelectedTables)
                {
                    tableInfoError = tableInfo;

                    try
                    {
                        // Is there any point to copying this table?
                        TableMatchType hasTableEQ = TableExistAndMatch(connSource, tableInfo.Name, serverTarget, databaseCopyModel.DestinationDatabase.DatabaseName, tableInfo.MappingTableName, out exception);
                        // TableExistAndMatch returns SourceTableExistsOnly when the target table
                        // is missing, and only that case builds the table here. The TablesEqual,
                        // TableExistsButColumnsDoNotMatch and Unknown results all fall through to
                        // copying rows into the existing table.
                        if (hasTableEQ == TableMatchType.SourceTableExistsOnly)
                        {
                            // Copy the table from source to dest
                            tableInfo.CurrentStatus = "Creating Destination Table...";
                            Database database = serverTarget.Databases[databaseCopyModel.DestinationDatabase.DatabaseName];
                            // On failure the table's status shows the error and the loop moves to
                            // the next table, so no rows are copied for this one.
                            Table table = CopyTable(connSource, database, tableInfo.Name, tableInfo.MappingTableName, out exception);
                            if (exception != null)
                            {
                                tableInfo.CurrentStatus = exception.Message;
                                tableInfo.CurrentStatusDetails = SMOHelper.RetrieveInnerExceptions(exception);
                                continue;
                            }

                            // Create the foreign keys (schema) from source to dest (but later)
                            allForeignKeysToCreate.AddRange(CreateForeignKeys(databaseCopyModel, connSource, tableInfo.Name, table, out exception));
                            // CreateForeignKeys closes connSource in its finally block, so the
                            // source connection is closed by the time the data adapter runs below.
                            if (exception != null)
                            {
                                tableInfo.CurrentStatus = exception.Message;
                                tableInfo.CurrentStatusDetails = SMOHelper.RetrieveInnerExceptions(exception);
                                continue;
                            }
                        }

                        // Create the dataAdapter
                        OleDbDataAdapter da = new OleDbDataAdapter(string.Format("Select * from [{0}]", tableInfo.Name), connSource);

                        // Grab the dataset's schema before filling it (for instance Identities don't come across otherwise)
                        da.FillSchema(ds, SchemaType.Source, tableInfo.Name);

                        // Fill it with the source data
                        tableInfo.CurrentStatus = "Loading Source Data...";
                        // FillSchema above and Fill below open connSource themselves when it is
                        // closed and close it again afterwards. Because of this, the closed
                        // connection left by the helpers does not stop the load.
                        try
                        {
                            da.Fill(ds, tableInfo.Name);  // Only the selected tables are loaded into the dataset
                        }
                        catch (Exception)
                        {
                            // Rows already read before the failure are removed so they cannot leak
                            // into a later copy. The exception is then rethrown to the per-table
                            // catch, which records it on the table and moves on.
                            ds.Tables[tableInfo.Name].Rows.Clear();
                            throw;
                        }

                        // For a new destination database, old destination data won't exist, so skip this step
                        if ((tableInfo.DeleteRows) && (hasTableEQ != TableMatchType.SourceTableExistsOnly))
                        {
                            // Deletion runs only for a table that already existed in the target
                            // and is marked DeleteRows.
                            tableInfo.CurrentStatus = "Deleting target table rows...";
                            Table t = serverTarget.Databases[databaseCopyModel.DestinationDatabase.DatabaseName].Tables[tableInfo.MappingTableName];
                            // The StringCollections returned for this table's foreign keys are
                            // kept and run after the loop, once every table's rows are in place.
                            destinationForeignKeys.AddRange(SMOHelper.DropForeignKeys(serverTarget.Databases[databaseCopyModel.DestinationDatabase.DatabaseName], t, false));

                            // On a failed delete the table is skipped. The scripts gathered for
                            // its foreign keys at the line above stay in the list and still run
                            // after the loop.
                            int deleteResult = SMOHelper.DeleteData(connTarget, tableInfo.MappingTableName, out exception);
                            if (exception != null)
                            {
                                tableInfo.CurrentStatus = exception.Message;
                                tableInfo.CurrentStatusDetails = SMOHelper.RetrieveInnerExceptions(exception);
                                continue;
                            }

                            tableInfo.CurrentStatus = string.Format("Success - {0} Rows Deleted", deleteResult.ToString());
                        }

                        // Copy over the data from temp (source) to destination
                        tableInfo.CurrentStatus = "Copying Data...";
                        // A negative result from SMOHelper.CopyData signals failure and comes with
                        // exception set. Otherwise it is the table's row count, so 250 gives the
                        // status "Success - 250 Rows copied.".
                        copyRowsReturnArgs.RowsCopied = SMOHelper.CopyData(connTarget, ds.Tables[tableInfo.Name], tableInfo.MappingTableName, tableInfo.EnableIdentityInsert, out exception);
                        // Rows are cleared before the result is checked, so the DataTable is
                        // emptied on both success and failure.
                        ds.Tables[tableInfo.Name].Rows.Clear();   // Clear out table

                        // On a negative result exception was set by CopyData, and its message
                        // becomes the table's status.
                        if (copyRowsReturnArgs.RowsCopied < 0)
                        {
                            tableInfo.CurrentStatus = exception.Message;
                            tableInfo.CurrentStatusDetails = SMOHelper.RetrieveInnerExceptions(exception);
                            continue;
                        }
                        else
                        {
                            tableInfo.CurrentStatus = string.Format("Success - {0} Rows copied.", copyRowsReturnArgs.RowsCopied.ToString());
                        }
                    }
                    catch (Exception ex)
                    {                        
                        // A failure in any step for one table is written to the console and to
                        // that table's status, and the loop continues with the next selected
                        // table.
                        Console.WriteLine(ex.ToString());
                        tableInfoError.CurrentStatus = ex.Message;
                        tableInfo.CurrentStatusDetails = SMOHelper.RetrieveInnerExceptions(ex);
                    }
                }

                // Yes, there may be a few duplicate key entries in the allForeignKeysToCreate list, but the easiest
                // way to handle this is to loop through them again.
                foreach (ForeignKey foreignKey in allForeignKeysToCreate)
                {
                    try
                    {
                        // Each key is created on its own. A failure becomes a summary row naming
                        // the key, and the remaining keys are still attempted.
                        foreignKey.Create();
                    }
                    catch (Exception ex)
                    {
                        CopyRowsSummaryData copyRowsSumData = new CopyRowsSummaryData();
                        copyRowsSumData.Header = string.Format("Error creating Foreign Key: '{0}'", foreignKey.Name);
                        copyRowsSumData.SubHeader = ex.Message;
                        copyRowsSumData.SummaryText = SMOHelper.RetrieveInnerExceptions(ex);
                        copyRowsReturnArgs.SummaryRows.Add(copyRowsSumData);
                    }
                }

                List<Exception> exceptions = null;
                // ExecuteScripts returns false with a list of exceptions, and each one becomes a
                // summary row. These rows have no SubHeader, unlike the rows for the keys above.
                if (!SMOHelper.ExecuteScripts(connTarget, destinationForeignKeys, out exceptions))
                {
                    foreach (Exception exceptionLoop in exceptions)
                    {
                        CopyRowsSummaryData copyRowsSumData = new CopyRowsSummaryData();
                        copyRowsSumData.Header = "Error creating Foreign Key";
                        copyRowsSumData.SummaryText = SMOHelper.RetrieveInnerExceptions(exceptionLoop);
                        copyRowsReturnArgs.SummaryRows.Add(copyRowsSumData);
                    }
                }
                return copyRowsReturnArgs;
            }
            catch (Exception ex)
            {
                // Reached by failures outside the per-table try, such as opening either
                // connection, creating the database or running the scripts. The exception goes to
                // the caller, the last table touched gets the status, and the summary rows
                // gathered so far are returned.
                exception = ex;
                if (tableInfoError != null)
                {
                    tableInfoError.CurrentStatus = ex.Message;
                    tableInfoError.CurrentStatusDetails = SMOHelper.RetrieveInnerExceptions(ex);
                }
                return copyRowsReturnArgs;
            }
            finally
            {
                // Both connections are closed on every exit, including the early return from the
                // catch.
                if (connSource != null)
                    connSource.Close();
                if (connTarget != null)
                    connTarget.Close();
            }
        }

        /// <summary>
        /// Verify the target table exists and has the same number of columns and names of columns
        /// as the source.
        /// </summary>
        /// <param name="connSource"></param>
        /// <param name="sourceTableName"></param>
        /// <param name="serverTarget"></param>
        /// <param name="targetDatabaseName"></param>
        /// <param name="targetTableName"></param>
        /// <param name="exception"></param>
        /// <returns></returns>
        private TableMatchType TableExistAndMatch(OleDbConnection connSource, string sourceTableName, Server serverTarget, string targetDatabaseName, string targetTableName, out Exception exception)
        {
            exception = null;

            try
            {
                // An empty mapping name means the target table has the same name as the source.
                if (string.IsNullOrEmpty(targetTableName))
                    targetTableName = sourceTableName;

                OleDbDataReader oleReader = null;
                OleDbDataReader t2Reader = null;
                OleDbCommand command = null;

                try
                {
                    Database targetDatabase = serverTarget.Databases[targetDatabaseName];
                    // Early check to see that the table doesn't exist in the target. This means that
                    // we will be copying the rows to the target.
                    if (!targetDatabase.Tables.Contains(targetTableName))
                        return TableMatchType.SourceTableExistsOnly;

                    // The indexer result is also checked for null, and a null table is treated
                    // like a missing one.
                    Table targetTable = targetDatabase.Tables[targetTableName];
                    if (targetTable == null)
                        return TableMatchType.SourceTableExistsOnly;

                    // create command object
                    string szComd1 = string.Format("SELECT * from [{0}]", sourceTableName);
                    command = new OleDbCommand(szComd1, connSource);
                    command.CommandType = CommandType.Text;

                    //Now execute the query.
                    t2Reader = command.ExecuteReader(CommandBehavior.SchemaOnly);

                    // The reader was opened with SchemaOnly, so only column metadata is read and
                    // no rows are fetched from the Access table.
                    int numFields = t2Reader.FieldCount;

                    // If the table exists check the schema for any and all changes. 
                    DataTable schemaTable1 = t2Reader.GetSchemaTable();

                    // Column counts must match first. For example, 5 source columns against 6
                    // target columns gives TableExistsButColumnsDoNotMatch without any name being
                    // compared.
                    if (!numFields.Equals(targetTable.Columns.Count))
                        return TableMatchType.TableExistsButColumnsDoNotMatch;

                    // With equal counts, every source column name must exist in the target table.
                    // A renamed column is reported as a mismatch even when the types agree.
                    foreach (DataRow row in schemaTable1.Rows)
                    {
                        string colName = row["ColumnName"].ToString();
                        if (!targetTable.Columns.Contains(colName))
                            return TableMatchType.TableExistsButColumnsDoNotMatch;
                    }
                }
                catch (Exception ex)
                {
                    exception = ex;
                }
                finally
                {
                    if (command != null)
                        command.Dispose();
                    if (oleReader != null)
                    {
                        if (!oleReader.IsClosed)
                            oleReader.Close();
                        oleReader.Dispose();
                    }
                    // The schema reader is closed here because an OleDbConnection allows only one
                    // open data reader, and connSource is used again by later calls.
                    if (t2Reader != null)
                    {
                        if (!t2Reader.IsClosed)
                            t2Reader.Close();
                        t2Reader.Dispose();
                    }
                }
                // Reached when the counts agree and every source column name was found in the
                // target.
                return TableMatchType.TablesEqual;
            }
            catch (Exception ex)
            {
                exception = ex;
                return TableMatchType.Unknown;
            }
        }

        /// <summary>
        /// Returns an unopened connection, and the caller must open it. The connection string is
        /// built the same way as in GetTables.
        /// </summary>
        private OleDbConnection GetOleDBConnection(DatabaseCopyModel databaseCopyModel, ServerDirectionType serverDirectionType)
        {
            string serverName = (serverDirectionType == ServerDirectionType.Source ? databaseCopyModel.SourceDatabase.ServerName : databaseCopyModel.DestinationDatabase.ServerName);
            string username = (serverDirectionType == ServerDirectionType.Source ? databaseCopyModel.SourceDatabase.UserName : databaseCopyModel.DestinationDatabase.UserName);
            string password = (serverDirectionType == ServerDirectionType.Source ? databaseCopyModel.SourceDatabase.Password : databaseCopyModel.DestinationDatabase.Password);
            string connectionString = string.Format("Provider={0};Data Source={1};Jet OLEDB:Database Password={2}", MSAccessProvider, QuoteValue(serverName), QuoteValue(password));

            return new OleDbConnection(connectionString);
        }

        /// <summary>
        /// Wraps a value in double quotes when it holds characters that would break the
        /// connection string, doubling any embedded double quotes.
        /// </summary>
        private static string QuoteValue(string value)
        {
            // A null value, or one with none of ; = " or ', is returned unchanged. Otherwise the
            // value is wrapped in double quotes and inner double quotes are doubled, so a"b
            // becomes "a""b" with outer quotes added.
            if (value == null || value.IndexOfAny(new[] { ';', '=', '"', '\'' }) < 0)
            {
                return value;
            }
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        private Index[] GetIndexes(OleDbConnection connSource, string sourceTableName, Table destinationTable, out Exception exception)
        {
            exception = null;
            OleDbCommand command = null;
            OleDbDataReader dataReader = null;
            OleDbDataAdapter da = null;
            DataSet ds = new DataSet();
            List<Index> indexes = new List<Index>();

            try
            {
                da = new OleDbDataAdapter(string.Format(@"SELECT * FROM INFORMATION_SCHEMA.INDEXES where Table_Name='{0}'", (sourceTableName ?? "").Replace("'", "''")), connSource);

                // Open the connection
                if (connSource.State == ConnectionState.Closed)
                    connSource.Open();

                // The "indexes" schema has one row per column of each index across the whole file.
                // Rows are filtered by table name, and rows of the same index are merged into one
                // Index.
                DataTable tbl = connSource.GetSchema("indexes");
                foreach (DataRow row in tbl.Rows)
                {
                    if (row["TABLE_NAME"].ToString() == sourceTableName)
                    {
                        string indexName = row["INDEX_NAME"].ToString();
                        // A match is found by name, or, for a primary key row, by any index
                        // already marked DriPrimaryKey. The second test is needed because the
                        // primary key is renamed at its first row, so its later column rows no
                        // longer match by name.
                        Index index = indexes.Find(i => i.Name == indexName || ((bool)row["PRIMARY_KEY"] && i.IndexKeyType == IndexKeyType.DriPrimaryKey));
                        if (index == null)
                        {
                            // The Index is bound to destinationTable, which is not created yet,
                            // and it is created in CopyTable after the table.
                            index = new Index(destinationTable, row["INDEX_NAME"].ToString());
                        }

                        // columns
                        IndexedColumn column = new IndexedColumn(index, row["COLUMN_NAME"].ToString());
                        // Columns are added in the order the schema rows arrive.
                        index.IndexedColumns.Add(column);

                        // attributes
                        bool isIndexPrimaryKey = (bool)row["PRIMARY_KEY"];
                        // The PRIMARY_KEY, UNIQUE and CLUSTERED values are cast directly to bool,
                        // so a missing or DBNull value throws and ends in the catch below.
                        bool isUnique = (bool)row["UNIQUE"];
                        bool isClustered = (bool)row["CLUSTERED"];

                        // index type
                        if (isIndexPrimaryKey)
                        {
                            index.IndexKeyType = IndexKeyType.DriPrimaryKey;
                            // The primary key gets the name PK_ followed by destinationTable's
                            // string form, replacing the name Access gave it.
                            index.Name = string.Format("PK_{0}", destinationTable);
                        }
                        else if (isUnique)
                        {
                            index.IndexKeyType = IndexKeyType.DriUniqueKey;
                        }
                        // This is set again for each column row of the index, so the value from
                        // its last row is the one kept.
                        index.IsClustered = isClustered;

                        // Contains compares references, so an index found by Find is not added
                        // twice.
                        if (!indexes.Contains(index))
                        {
                            indexes.Add(index);
                        }
                    }
                }

                return indexes.ToArray();
            }
            catch (Exception ex)
            {
                exception = ex;
                // Returns null with exception set, and CopyTable checks exception before using the
                // result.
                return null;
            }
            finally
            {
                if (dataReader != null)
                {
                    dataReader.Close();
                    dataReader.Dispose();
                }

                // connSource is closed on every exit, which is why CopyTable has to reopen it
                // afterwards.
                if (connSource.State == ConnectionState.Open)
                    connSource.Close();
            }
        }

        /// <summary>
        /// Copy the source table from source database to destination
        /// </summary>
        /// <param name="connSource"></param>
        /// <param name="targetDatabase"></param>
        /// <param name="sourceTableName"></param>
        /// <param name="destinationTableName"></param>
        /// <param name="exception"></param>
        /// <returns></returns>
        private Table CopyTable(OleDbConnection connSource, Database targetDatabase, string sourceTableName, string destinationTableName, out Exception exception)
        {
            exception = null;
            OleDbCommand command = null;
            OleDbDataReader dataReader = null;

            // The Table exists only in memory until Create is called below, and the indexes are
            // bound to it first.
            Table destinationTable = new Table(targetDatabase, destinationTableName);
            // If reading the indexes fails, no table is built and the error is returned to
            // CopyRows.
            Index[] indexes = GetIndexes(connSource, sourceTableName, destinationTable, out exception);
            if (exception != null)
                return null;

            try
            {
                string szComd1 = string.Format("SELECT * from [{0}]", sourceTableName);
                command = new OleDbCommand(szComd1, connSource);
                command.CommandType = CommandType.Text;

                // GetIndexes closed the connection in its finally block, so it is reopened here.
                if (connSource.State != ConnectionState.Open)
                    connSource.Open();

                // Read the source table with its key information
                dataReader = command.ExecuteReader(CommandBehavior.KeyInfo);

                // Get column schema from the source table
                DataTable schemaTable = dataReader.GetSchemaTable();

                // Process each column 
                foreach (DataRow row in schemaTable.Rows)
                {
                    // SMOHelper.SQLGetType receives the whole schema row to choose the SQL Server
                    // type for the column.
                    Column column = new Column(destinationTable, row["ColumnName"].ToString(), SMOHelper.SQLGetType(row));
                    if ((bool)row["IsAutoIncrement"])
                    {
                        // Auto increment columns become identities starting at 1 with an increment of 1.
                        column.Identity = true;
                        column.IdentityIncrement = 1;
                        column.IdentitySeed = 1;
                        column.Nullable = false;
                    }
                    else
                    {
                        // Non-identity columns take their nullability from AllowDBNull, which is
                        // parsed from its string form.
                        column.Nullable = bool.Parse(row["AllowDBNull"].ToString());
                    }
                    destinationTable.Columns.Add(column);
                }

                // The table must exist before its indexes are created. If an index fails, the
                // table stays created, null is returned and CopyRows skips this table's rows.
                try
                {
                    // Create the table
                    destinationTable.Create();

                    // Create any indexes retrieved earlier
                    foreach (Index index in indexes)
                    {
                        index.Create();
                    }
                    return destinationTable;
                }
                catch (Exception ex)
                {
                    // Errors from creating the table or its indexes are returned through exception
                    // rather than thrown.
                    exception = ex;
                    return null;
                }
            }
            catch (Exception ex)
            {
                exception = ex;
                return null;
            }
            finally
            {
                // Only the reader is closed here, and connSource is left open for
                // CreateForeignKeys.
                if (dataReader != null)
                {
                    dataReader.Close();
                    dataReader.Dispose();
                }
            }
        }

        /// <summary>
        /// Create any and all foreign keys for the target table schema
        /// </summary>
        /// <param name="databaseCopyModel"></param>
        /// <param name="connSource"></param>
        /// <param name="sourceTableName"></param>
        /// <param name="destinationTable"></param>
        /// <param name="exception"></param>
        /// <returns></returns>
        public ForeignKey[] CreateForeignKeys(DatabaseCopyModel databaseCopyModel, OleDbConnection connSource, string sourceTableName, Table destinationTable, out Exception exception)
        {
            exception = null;
            OleDbDataReader reader = null;
            List<ForeignKey> foreignKeysCreated = new List<ForeignKey>();

            try
            {
                // Open the connection
                if (connSource.State == ConnectionState.Closed)
                    connSource.Open();

                // The sixth Foreign_Keys restriction is FK_TABLE_NAME, so only keys where this
                // table is the referencing side are returned.
                string[] restrictions = new string[] { null, null, null, null, null, sourceTableName };

                // The using block disposes the schema table once all of its rows have been turned
                // into keys.
                using (DataTable foreignKeys = connSource.GetOleDbSchemaTable(OleDbSchemaGuid.Foreign_Keys, restrictions))
                {
                    ForeignKey currentKey = null;
                    string fkName = "";

                    // Rows of one key are expected to arrive together. For example, rows
                    // FK_A(col1), FK_A(col2), FK_B(col3) give two keys, with FK_A holding two
                    // column pairs.
                    foreach (DataRow foreignKeyColumn in foreignKeys.Rows)
                    {
                        string newFkName = (string)foreignKeyColumn["FK_NAME"];

                        // Add new foreign keys
                        if (newFkName != fkName)
                        {
                            // A new ForeignKey is started each time FK_NAME differs from the
                            // previous row's name.
                            fkName = newFkName;
                            currentKey = new ForeignKey(destinationTable, fkName);

                            string referencedTableName = (string)foreignKeyColumn["PK_TABLE_NAME"];
                            // A referenced table that is among the selected tables is pointed at
                            // its mapping name. For example, Customers mapped to Clients turns a
                            // key named FK_Orders_Customers into FK_Orders_Clients.
                            TableInfo referencedTable = databaseCopyModel.SelectedTables.Where(t => t.Name == referencedTableName).SingleOrDefault();
                            if (referencedTable != null)
                            {
                                currentKey.Name = currentKey.Name.Replace(referencedTableName, referencedTable.MappingTableName);

                                currentKey.ReferencedTable = referencedTable.MappingTableName;
                            }
                            else
                            {
                                // A referenced table that was not selected keeps its source name,
                                // so it must already exist in the target when the key is created.
                                currentKey.ReferencedTable = referencedTableName;
                            }
                            foreignKeysCreated.Add(currentKey);
                        }

                        // Add columns to foreign key
                        ForeignKeyColumn column = new ForeignKeyColumn(currentKey, (string)foreignKeyColumn["FK_COLUMN_NAME"], (string)foreignKeyColumn["PK_COLUMN_NAME"]);
                        // Each row adds one pair of columns, pairing the referencing column with
                        // the referenced column.
                        currentKey.Columns.Add(column);
                    }
                }
                return foreignKeysCreated.ToArray();
            }
            catch (Exception ex)
            {
                exception = ex;
                // Keys built before the failure are still returned together with the exception.
                return foreignKeysCreated.ToArray();
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }

                // Close the connection
                if (connSource.State == ConnectionState.Open)
                    connSource.Close();
            }
        }

        /// <summary>
        /// Check to see that the database server name exists and that it is an MDB.
        /// </summary>
        /// <param name="SourceServerName"></param>
        /// <param name="SourceAccessUserName"></param>
        /// <param name="SourceAccessPassword"></param>
        /// <param name="exception"></param>
        /// <returns></returns>
        public bool IsDatabaseInfoValid(string SourceServerName, string SourceAccessUserName, string SourceAccessPassword, out string exception)
        {
            // Only a successful open is tested. The user name is not part of the connection
            // string.
            exception = "";
            string connectionString = string.Format("Provider={0};Data Source={1};Jet OLEDB:Database Password={2}", MSAccessProvider, QuoteValue(SourceServerName), QuoteValue(SourceAccessPassword));
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                try
                {
                    connection.Open();
                    return true;
                }
                catch (OleDbException ex)
                {
                    // Only OleDbException is turned into a false result with its message. Other
                    // exception types reach the caller.
                    exception = ex.Message;
                    return false;
                }
                finally
                {
                    if (connection.State == System.Data.ConnectionState.Open)
                    {
                        connection.Close();
                    }
                }
            }
        }
    }
}

/*
 * Reads tables from a SQL Server Compact database and copies them, with their columns, indexes,
 * foreign keys and rows, into a SQL Server database through SMO. GetTables lists the source tables
 * and marks the ones the model has already selected. CopyRows then walks the selected tables. For
 * each one, TableExistAndMatch decides whether CopyTable must build the target table, with indexes
 * from GetIndexes, and whether CreateForeignKeys must gather its keys. Those keys are created only
 * after the loop over tables ends. Connection strings for the Compact side come from
 * CreateConnectionString, and IsDatabaseInfoValid only tries to open one.
 */
namespace PriraVik.DatabaseCopy.Data
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlServerCe;
    using PriraVik.DatabaseCopy.Business.Models;
    using PriraVik.DatabaseCopy.Data.Enums;
    using Microsoft.SqlServer.Management.Common;
    using Microsoft.SqlServer.Management.Smo;
    using System.Linq;
    using System.Data.SqlClient;
    using System.Collections.Specialized;

    /// <summary>
    /// The class has no fields. Each method uses the connections passed to it or builds its own, so
    /// an instance carries nothing from one call to the next.
    /// </summary>
    public class MSSQLCe
    {
        /// <summary>
        /// Lists the tables of the source or destination Compact database, chosen by
        /// serverDirection, and returns their count. On a failure inside the try it returns -1 and
        /// puts the cause in exception. The connection is opened before the try, so a failure to
        /// open is thrown to the caller instead of being returned through exception.
        /// </summary>
        public int GetTables(DatabaseCopyModel databaseCopyModel, ServerDirectionType serverDirection, out TableInfo[] tables, out Exception exception)
        {
            int count = -1;
            var tableList = new List<TableInfo>();
            tables = null;
            exception = null;
            var serverName = serverDirection == ServerDirectionType.Source ? databaseCopyModel.SourceDatabase.ServerName : databaseCopyModel.DestinationDatabase.ServerName;
            var password = serverDirection == ServerDirectionType.Source ? databaseCopyModel.SourceDatabase.Password : databaseCopyModel.DestinationDatabase.Password;
            using (var conn = new SqlCeConnection(this.CreateConnectionString(serverName,password)))
            {
                conn.Open();
                var queryString = string.Format("SELECT * from information_schema.tables");

                // Create command and create reader
                var command = default(SqlCeCommand);
                var tbldata = default(SqlCeDataReader);
                try
                {
                    command = new SqlCeCommand(queryString, conn);
                    command.CommandType = CommandType.Text;
                    tbldata = command.ExecuteReader();
                    while (tbldata.Read())
                    {
                        // The third column of each row is used as the table name. Names found in
                        // IgnoredTables.Items are skipped.
                        if (!IgnoredTables.Items.Contains(tbldata.GetString(2)))
                        {
                            var tableInfo = new TableInfo(tbldata.GetString(2));
                            tableList.Add(tableInfo);
                        }
                    }
                    // New TableInfo objects are built from the file, and then the model's earlier
                    // selection is copied onto them by name. A selected name that is not in the
                    // file is dropped, and the == comparison is case-sensitive.
                    tables = tableList.ToArray();
                    foreach (var selectedTable in databaseCopyModel.SelectedTables)
                    {
                        var matchedTable = tables.FirstOrDefault(table => table.Name == selectedTable.Name);
                        if (matchedTable != null)
                        {
                            matchedTable.Selected = true;
                            matchedTable.DeleteRows = selectedTable.DeleteRows;
                            matchedTable.EnableIdentityInsert = selectedTable.EnableIdentityInsert;
                        }
                    }

                    count = tableList.Count;
                }
                catch (SqlCeException ex)
                {
                    // Each SqlCeError is flattened into one comma-joined message, so the caller
                    // gets a plain Exception without the provider's error collection.
                    List<string> listErrors = new List<string>();
                    for (int i = 0; i < ex.Errors.Count; i++)
                    {
                        listErrors.Add(ex.Errors[i].ToString());
                    }
                    exception = new Exception(string.Join(",", listErrors.ToArray()));
                    count = -1;
                }
                catch (Exception ex)
                {
                    exception = ex;
                    count = -1;
                }
                finally
                {
                    // Close
                    if (conn.State != ConnectionState.Closed) conn.Close();
                    if (command != null) command.Dispose();
                    if (tbldata != null) tbldata.Close();
                }
            }

            return count;
        }  
      
        /// <summary>
        /// Copies each selected table from the Compact source to the SQL Server target and reports
        /// progress through each TableInfo's CurrentStatus and CurrentStatusDetails. A failure in
        /// one table is recorded on that table and the loop moves on. Failures outside the loop set
        /// exception and return the result gathered so far. RowsCopied is overwritten for each
        /// table, so at the end it holds the value returned for the last table that reached
        /// CopyData.
        /// </summary>
        public CopyRowsReturnArgs CopyRows(DatabaseCopyModel databaseCopyModel, out Exception exception)
        {
            exception = null;
            SqlCeConnection connSource = null;
            SqlConnection sqlConnection = null;
            CopyRowsReturnArgs result = new CopyRowsReturnArgs();
            // Tracks the table being processed, so the outer catch can put its error on that
            // table.
            TableInfo TargetTable = null;

            try
            {
                // One DataSet serves every table. Each DataTable is keyed by the source table name
                // and emptied once its rows are copied.
                var dataSet = new DataSet();

                connSource = this.GetSqlCeConnection(databaseCopyModel, ServerDirectionType.Source);
                
                connSource.Open();

                // The same SqlConnection backs the SMO Server, used for schema work, and
                // SMOHelper's data calls.
                sqlConnection = SMOHelper.GetSqlConnection(databaseCopyModel, ServerDirectionType.Target);

                ServerConnection connTarget = SmoConnection.For(sqlConnection);
                Server serverTarget = new Server(connTarget);

                if (databaseCopyModel.DestinationDatabase.NewDatabase)
                {
                    if (databaseCopyModel.DestinationDatabase.Driver == DriverType.SQLServer)
                    {
                        // The database is created through SMO only when the destination driver is
                        // SQLServer.
                        Database database = new Database(serverTarget, databaseCopyModel.DestinationDatabase.DatabaseName);
                        SMOHelper.CreateDatabase(database);
                    }
                    // Once created (here or when the wizard listed its tables), the target
                    // connection names the new database.
                    sqlConnection.ConnectionString = new SqlConnectionStringBuilder(sqlConnection.ConnectionString) { InitialCatalog = databaseCopyModel.DestinationDatabase.DatabaseName }.ConnectionString;
                }

                if (sqlConnection.State != ConnectionState.Open)
                    sqlConnection.Open();

                // StatementTimeout is in seconds, so SMO statements get ten minutes.
                connTarget.StatementTimeout = 600;
                var dropForeignKeysScripts = new List<StringCollection>();
                // Keys are held until every selected table has been processed, so a key whose
                // referenced table comes later in the selection can still find it.
                var createForeignKeys = new List<ForeignKey>();

                foreach (var selectedTable in databaseCopyModel.SelectedTables)
                {
                    TargetTable = selectedTable;
                    try
                    {
                        var tableExistAndMatch = this.TableExistAndMatch(connSource, selectedTable.Name, serverTarget, databaseCopyModel.DestinationDatabase.DatabaseName, selectedTable.MappingTableName, out  exception);
                        // Only SourceTableExistsOnly leads to building the table. A mismatch or an
                        // Unknown result still goes on to load rows and copy them into the
                        // existing table.
                        if (tableExistAndMatch == TableMatchType.SourceTableExistsOnly )
                        {
                            selectedTable.CurrentStatus = "Creating Destination Table...";
                            Database db = serverTarget.Databases[databaseCopyModel.DestinationDatabase.DatabaseName];
                             // CopyTable creates the table and its indexes on the target. If it
                             // fails, this table is skipped with the error message in its status.
                             Table destTable = CopyTable(connSource, db, selectedTable.Name, selectedTable.MappingTableName, out exception);
                             
                            if (exception != null)
                            {
                                selectedTable.CurrentStatus = exception.Message;
                                selectedTable.CurrentStatusDetails = SMOHelper.RetrieveInnerExceptions(exception);
                                continue;
                            }
                            // The keys gathered here are created after the loop, so at this point
                            // they exist only as SMO objects.
                            createForeignKeys.AddRange(this.CreateForeignKeys(databaseCopyModel, connSource, selectedTable.Name, destTable, out exception));
                            if (exception != null)
                            {
                                selectedTable.CurrentStatus = exception.Message;
                                selectedTable.CurrentStatusDetails = SMOHelper.RetrieveInnerExceptions(exception);
                                continue;
                            }
                        }
                        

                        // Closing brackets inside the name are doubled so it stays one quoted
                        // identifier. For example, a]b becomes [a]]b].
                        var adapter = new SqlCeDataAdapter(string.Format("Select * from [{0}]", selectedTable.Name.Replace("]", "]]")), connSource);
                        // FillSchema gives the DataTable the source's columns and keys before any
                        // rows load. The adapter opens the source connection itself if an earlier
                        // step closed it.
                        adapter.FillSchema(dataSet, SchemaType.Source, selectedTable.Name);
                        selectedTable.CurrentStatus = "Loading Source Data...";

                        try
                        {
                            adapter.Fill(dataSet, selectedTable.Name);
                        }
                        catch (Exception e)
                        {
                            // Partial rows are cleared so the shared DataSet holds nothing for
                            // this table when the error reaches the per-table catch.
                            dataSet.Tables[selectedTable.Name].Rows.Clear();
                            throw e;
                        }

                        // Rows are deleted only from a table that already existed. A table just
                        // created by CopyTable is empty.
                        if (selectedTable.DeleteRows && tableExistAndMatch != TableMatchType.SourceTableExistsOnly)
                        {
                            selectedTable.CurrentStatus = "Deleting target table rows...";

                            Table table = serverTarget.Databases[databaseCopyModel.DestinationDatabase.DatabaseName].Tables[selectedTable.MappingTableName];
                            // Each call adds to the list, so the scripts from every table whose
                            // rows were deleted are run after the loop.
                            dropForeignKeysScripts.AddRange(SMOHelper.DropForeignKeys(serverTarget.Databases[databaseCopyModel.DestinationDatabase.DatabaseName], table, false));
                            // DeleteData runs over the target connection against the mapping table
                            // name, not the source name.
                            var rowsDeleted = SMOHelper.DeleteData(sqlConnection, selectedTable.MappingTableName, out exception);
                            if (exception != null)
                            {
                                selectedTable.CurrentStatus = exception.Message;
                                selectedTable.CurrentStatusDetails = SMOHelper.RetrieveInnerExceptions(exception);
                                continue;
                            }
                            selectedTable.CurrentStatus = string.Format("Success - {0} Rows Deleted", rowsDeleted.ToString());
                        }

                        selectedTable.CurrentStatus = "Copying Data...";
                        // A negative return means the copy failed and exception is set.
                        result.RowsCopied = SMOHelper.CopyData(sqlConnection, dataSet.Tables[selectedTable.Name],selectedTable.MappingTableName, selectedTable.EnableIdentityInsert, out exception);
                        // Rows are cleared right after the copy, whether it worked or not, so
                        // memory holds at most one table's rows.
                        dataSet.Tables[selectedTable.Name].Rows.Clear();
                        if (result.RowsCopied < 0)
                        {
                            selectedTable.CurrentStatus = exception.Message;
                            selectedTable.CurrentStatusDetails = SMOHelper.RetrieveInnerExceptions(exception);
                            continue;
                        }
                        selectedTable.CurrentStatus = string.Format("Success - {0} Rows copied.", result.RowsCopied.ToString());                       
                    }
                    catch (Exception ex)
                    {
                        // Any error in this table's steps that the checks above do not handle ends
                        // up here. It is recorded on the table and the loop continues with the
                        // next one.
                        Console.WriteLine(ex.ToString());
                        TargetTable.CurrentStatus = ex.Message;
                        selectedTable.CurrentStatusDetails = SMOHelper.RetrieveInnerExceptions(ex);
                    }
                }


                foreach (var createForeignKey in createForeignKeys)
                {
                    try
                    {
                        // A key that fails to create becomes a summary row and does not stop the
                        // remaining keys.
                        createForeignKey.Create();
                    }
                    catch (Exception ex)
                    {
                        var summary = new CopyRowsSummaryData();
                        summary.Header = string.Format("Error creating Foreign Key: '{0}'", createForeignKey.Name);
                        summary.SubHeader = ex.Message;
                        summary.SummaryText = SMOHelper.RetrieveInnerExceptions(ex);
                        result.SummaryRows.Add(summary);
                    }
                }
                var executeScriptsErrors = new List<Exception>();

                // When ExecuteScripts reports failure, each collected error becomes its own
                // summary row.
                if (!SMOHelper.ExecuteScripts(sqlConnection, dropForeignKeysScripts, out executeScriptsErrors))
                {
                    if (executeScriptsErrors.Count > 0)
                    {
                        foreach (var item in executeScriptsErrors)
                        {
                            var summary = new CopyRowsSummaryData();
                            summary.Header = string.Format("Error creating Foreign Key");
                            summary.SummaryText = SMOHelper.RetrieveInnerExceptions(item);
                            result.SummaryRows.Add(summary);
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                // Reached by failures outside the per-table try, such as opening a connection or
                // creating the database. The error is also put on the last table that was being
                // processed.
                exception = ex;
                if (TargetTable != null)
                {
                    TargetTable.CurrentStatus = ex.Message;
                    TargetTable.CurrentStatusDetails = SMOHelper.RetrieveInnerExceptions(ex);
                }
                return result;
            }
            finally
            {
                // Both connections are closed on every path. The SMO ServerConnection wraps the
                // SqlConnection closed here.
                if (connSource != null) connSource.Close();
                if (sqlConnection != null) sqlConnection.Close();
            }
        }

        /// <summary>
        /// Compares a source table with its target counterpart. It returns SourceTableExistsOnly
        /// when the target database lacks the table, TableExistsButColumnsDoNotMatch when the
        /// column sets differ, and TablesEqual otherwise. Column order and types are not compared.
        /// </summary>
        private TableMatchType TableExistAndMatch(SqlCeConnection connSource, string sourceTableName, Server serverTarget, String targetDatabaseName, string targetTableName, out Exception exception)
        {
            exception = null;

            try
            {
                // An empty mapping means the target table keeps the source name.
                if (String.IsNullOrEmpty(targetTableName))
                    targetTableName = sourceTableName;

                var dataReader = default(SqlCeDataReader);
                var destDataReader = default(SqlCeDataReader);
                var sqlCeCommand = default(SqlCeCommand);

                try
                {
                    var targetDatabase = serverTarget.Databases[targetDatabaseName];
                    
                    if (!targetDatabase.Tables.Contains(targetTableName))
                        return TableMatchType.SourceTableExistsOnly;

                    var destinationTable = targetDatabase.Tables[targetTableName];
                    if (destinationTable == null)
                        return TableMatchType.SourceTableExistsOnly;

                    sqlCeCommand = new SqlCeCommand(string.Format("SELECT * from [{0}]", sourceTableName.Replace("]", "]]")), connSource);
                    sqlCeCommand.CommandType = CommandType.Text;
                    // SchemaOnly returns column metadata without reading any rows.
                    destDataReader = sqlCeCommand.ExecuteReader(CommandBehavior.SchemaOnly);

                    int fieldCount = destDataReader.FieldCount;

                    var dataTable = destDataReader.GetSchemaTable();


                    // For example, if the source has Id, Name and Age and the target has Id and
                    // Name, the counts 3 and 2 differ, so the tables do not match.
                    if (!fieldCount.Equals(destinationTable.Columns.Count))
                        return TableMatchType.TableExistsButColumnsDoNotMatch;


                    // With equal counts, every source name being present in the target means the
                    // two sets are the same. For example, Id, Name and Age against Id, Name and
                    // Email fails on Age.
                    foreach (DataRow row in dataTable.Rows)
                    {
                        var columnName = row["ColumnName"].ToString();
                        if (!destinationTable.Columns.Contains(columnName))
                            return TableMatchType.TableExistsButColumnsDoNotMatch;
                    }
                }
                catch (Exception exception1)
                {
                    // The error is kept in exception, but after cleanup control falls through to
                    // TablesEqual.
                    exception = exception1;
                }
                finally
                {
                    if (sqlCeCommand != null) sqlCeCommand.Dispose();
                    if (dataReader != null)
                    {
                        if (!dataReader.IsClosed) dataReader.Close();
                        dataReader.Dispose();
                    }
                    if (destDataReader != null)
                    {
                        if (!destDataReader.IsClosed) destDataReader.Close();
                        destDataReader.Dispose();
                    }
                }

                return TableMatchType.TablesEqual;
            }
            catch (Exception ex)
            {
                exception = ex;
                // Unknown is returned only for errors raised outside the inner try.
                return TableMatchType.Unknown;
            }
        }


        /// <summary>
        /// Builds the Compact connection string from the data source and password. Max Database
        /// Size is given in megabytes.
        /// </summary>
        private string CreateConnectionString(string serverName, string sqlCEPassword)
        {
          return  string.Format("Data Source={0};Password={1};Max Database Size=4091" , QuoteValue(serverName), QuoteValue(sqlCEPassword));
        }

        /// <summary>
        /// Wraps a value in double quotes when it holds characters that would break the
        /// connection string, doubling any embedded double quotes.
        /// </summary>
        private static string QuoteValue(string value)
        {
            if (value == null || value.IndexOfAny(new[] { ';', '=', '"', '\'' }) < 0)
            {
                return value;
            }
            // For example, pa"ss;1 becomes "pa""ss;1". A null value stays null, and string.Format
            // writes it as empty.
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }
        /// <summary>
        /// Returns an unopened connection for the source or destination side, chosen the same way
        /// as in GetTables. The caller opens and closes it.
        /// </summary>
        private SqlCeConnection GetSqlCeConnection(DatabaseCopyModel databaseCopyModel, ServerDirectionType serverDirectionType)
        {
            var serverName = serverDirectionType == ServerDirectionType.Source ? databaseCopyModel.SourceDatabase.ServerName : databaseCopyModel.DestinationDatabase.ServerName;
            var password = serverDirectionType == ServerDirectionType.Source ? databaseCopyModel.SourceDatabase.Password : databaseCopyModel.DestinationDatabase.Password;
            

            return new SqlCeConnection(this.CreateConnectionString(serverName,password));
        }
        /// <summary>
        /// Reads the source table's index rows, one row per indexed column, and groups them into
        /// SMO Index objects bound to destinationTable. These objects are not created here. On
        /// failure it returns the indexes gathered so far, with exception set.
        /// </summary>
        private Index[] GetIndexes(SqlCeConnection connSource, string sourceTableName, Table destinationTable, out Exception exception)
        {
            exception = null;
            SqlCeDataReader reader = null;
            List<Index> indexList = new List<Index>();

            try
            {
                var command = new SqlCeCommand("SELECT * FROM INFORMATION_SCHEMA.INDEXES where Table_Name=@tableName", connSource);
                // A null name is sent as an empty string, so no index rows come back and the list
                // is empty.
                command.Parameters.AddWithValue("@tableName", sourceTableName ?? string.Empty);

                // The connection is opened only if it is closed, and the finally block closes it
                // again.
                if (connSource.State == ConnectionState.Closed)
                    connSource.Open();

                reader = command.ExecuteReader();
                bool isPrimaryKey = false;
                bool IsClustered = false;
                bool isUnique = false;

                while (reader.Read())
                {
                    var table_catalog = reader.GetValue(0) as string;
                    var table_schema = reader.GetValue(1) as string;
                    var table_name = reader.GetValue(2) as string;
                    var index_catalog = reader.GetValue(3) as string;
                    var index_schema = reader.GetValue(4) as string;

                    string  index_name = reader.GetValue(5) as string; 

                    // GetBoolean and GetInt16 return plain values, so every nullable local is
                    // filled and the three flags take the current row's values on each row.
                    bool? primary_key = reader.GetBoolean(6);
                    bool? unique = reader.GetBoolean(7);
                    bool? cluster_type = reader.GetBoolean(8);
                    short? ordinal_position = reader.GetInt16(9);

                    string  column_name = reader.GetValue(10) as string; 
                    string type_name = reader.GetValue(11) as string;
                    string dataType = reader.GetValue(12) as string;
                    string currentColumnName = reader.GetValue(17) as string;


                    if(primary_key.HasValue)
                    {
                        isPrimaryKey = primary_key.Value;
                    }
                    if (cluster_type.HasValue)
                    {
                        IsClustered = cluster_type.Value;
                    }
                    if (unique.HasValue)
                    {
                        isUnique = unique.Value;
                    }

                    // Rows of the same index share a name. For example, a two-column index IX_A
                    // gives two rows, and the second row finds the index made by the first and
                    // adds its column. A primary key row also finds an index already marked as
                    // primary key, even after that index has been renamed.
                    Index index = indexList.Find(i => i.Name == index_name || (isPrimaryKey && i.IndexKeyType == IndexKeyType.DriPrimaryKey));
                    if (index == null)
                    {
                        index = new Index(destinationTable, index_name);
                       
                    }
                    var indexColumn = new IndexedColumn(index, currentColumnName);
                    index.IndexedColumns.Add(indexColumn);
                    if (isPrimaryKey)
                    {
                        index.IndexKeyType = IndexKeyType.DriPrimaryKey;
                        // The primary key index is renamed PK_ followed by the destination table's
                        // string form.
                        index.Name = string.Format("PK_{0}", destinationTable);
                    }
                    else if (isUnique)
                    {
                        index.IndexKeyType = IndexKeyType.DriUniqueKey;
                    }
                    // IsClustered is set from every row, so the last row of an index decides it.
                    index.IsClustered = IsClustered;

                    // The Contains check keeps an index that was found again from being added
                    // twice.
                    if (!indexList.Contains(index))
                    {
                        indexList.Add(index);
                    }
                   

                }
                return indexList.ToArray();
            }
            catch (Exception ex)
            {
                exception = ex;
                return indexList.ToArray();
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }

                if (connSource.State == ConnectionState.Open)
                    connSource.Close();
            }
        }
        /// <summary>
        /// Builds an SMO table on the target from the source table's schema and then creates its
        /// indexes. It returns the created table. If index reading fails, it returns the table
        /// uncreated. On any other failure it returns null. In every failure case exception is set.
        /// </summary>
        private  Table CopyTable(SqlCeConnection connSource, Database targetDatabase, string sourceTableName, string destinationTableName, out Exception exception)
        {
            exception = null;
            var getTableDefCommand = default(SqlCeCommand);
            var reader = default(SqlCeDataReader);

            Table destinationTable = new Table(targetDatabase, destinationTableName);
            // Indexes are built against the unsaved table first and created only after the table
            // itself exists.
            Index[] indexes = GetIndexes(connSource, sourceTableName, destinationTable, out exception);
            if (exception != null)
                return destinationTable;

            try
            {
                getTableDefCommand = new SqlCeCommand(string.Format("SELECT * from [{0}]", sourceTableName.Replace("]", "]]")), connSource);
                getTableDefCommand.CommandType = CommandType.Text;

                if (connSource.State != ConnectionState.Open)
                    connSource.Open();

                // KeyInfo makes the schema table carry key and identity details along with the
                // column list.
                reader = getTableDefCommand.ExecuteReader(CommandBehavior.KeyInfo);
                var columnTable = reader.GetSchemaTable();

                foreach (DataRow row in columnTable.Rows)
                {
                    // Each schema row becomes one SMO column, in schema order, with its type
                    // mapped by SMOHelper.SQLGetType.
                    var column = new Microsoft.SqlServer.Management.Smo.Column(destinationTable, row["ColumnName"].ToString(), SMOHelper.SQLGetType(row));
                    if (bool.Parse(row["IsIdentity"].ToString()))
                    {
                        column.Identity = true;                        
                    }
                    // An auto-increment column always gets seed 1 and increment 1, whatever values
                    // the source uses.
                    if ((bool)row["IsAutoIncrement"])
                    {                       
                        column.IdentityIncrement = 1L;
                        column.IdentitySeed = 1L;
                    }              

                    column.Nullable = bool.Parse(row["AllowDBNull"].ToString());
                    destinationTable.Columns.Add(column); 

                }
                try
                {
                    // The table must exist on the server before its indexes can be created.
                    destinationTable.Create();
                    foreach (Index item in indexes)
                    {
                        item.Create();
                    }
                    return destinationTable;
                   
                }
                catch (Exception ex)
                {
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
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }
            }

        }
        /// <summary>
        /// Reads the foreign keys declared on the source table and builds SMO ForeignKey objects on
        /// destinationTable, pointing at mapped table names where the referenced table is selected.
        /// The keys are returned uncreated, and CopyRows creates them after all tables are copied.
        /// On failure the keys gathered so far are returned, with exception set.
        /// </summary>
        public ForeignKey[] CreateForeignKeys(DatabaseCopyModel databaseCopyModel, SqlCeConnection connSource, string sourceTableName, Table destinationTable, out Exception exception)
        {
            exception = null;
            var reader = default(SqlCeDataReader);
            List<ForeignKey> foreignKeys = new List<ForeignKey>();
            var foreignKeysBySourceName = new Dictionary<string, ForeignKey>();

            try
            {
                // KCU1 yields the foreign key's own columns and KCU2 the columns of the unique
                // constraint it references. They are paired by ordinal position, so a two-column
                // key gives two rows.
                var sqlStatment = @"SELECT  
                         KCU1.CONSTRAINT_NAME AS FK_CONSTRAINT_NAME 
                        ,KCU1.TABLE_NAME AS FK_TABLE_NAME 
                        ,KCU1.COLUMN_NAME AS FK_COLUMN_NAME 
                        ,KCU2.CONSTRAINT_NAME AS REFERENCED_CONSTRAINT_NAME 
                        ,KCU2.TABLE_NAME AS REFERENCED_TABLE_NAME 
                        ,KCU2.COLUMN_NAME AS REFERENCED_COLUMN_NAME 
                    FROM INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS AS RC 

                    INNER JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE AS KCU1 
                        ON  KCU1.CONSTRAINT_NAME = RC.CONSTRAINT_NAME 

                    INNER JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE AS KCU2 
                        ON  KCU2.CONSTRAINT_NAME = RC.UNIQUE_CONSTRAINT_NAME 
                        AND KCU2.ORDINAL_POSITION = KCU1.ORDINAL_POSITION 
                    WHERE KCU1.TABLE_NAME = @tableName";
                var command = new SqlCeCommand(sqlStatment, connSource);
                // A null table name is sent as an empty string, which returns no rows.
                command.Parameters.AddWithValue("@tableName", sourceTableName ?? string.Empty);
                if (connSource.State == ConnectionState.Closed)
                    connSource.Open();

                reader = command.ExecuteReader();

                while (reader.Read())
                {
                    var fk_constraint_name = reader["FK_CONSTRAINT_NAME"] as string;
                    var fk_table_name = reader["FK_TABLE_NAME"] as string;
                    var fk_column_name = reader["FK_COLUMN_NAME"] as string;
                    var referenced_constraint_name = reader["REFERENCED_CONSTRAINT_NAME"] as string;
                    var fk_referenced_table_name = reader["REFERENCED_TABLE_NAME"] as string;
                    var fk_referenced_column_name = reader["REFERENCED_COLUMN_NAME"] as string;




                    ForeignKey fk;
                    // Rows are grouped by source constraint name, so the columns of a multi-column
                    // key land on one ForeignKey.
                    foreignKeysBySourceName.TryGetValue(fk_constraint_name, out fk);
                    if (fk == null)
                    {
                        fk = new ForeignKey(destinationTable, fk_constraint_name);

                    }
                    var fkColumn = new ForeignKeyColumn(fk, fk_column_name,fk_referenced_column_name);
                    fk.Columns.Add(fkColumn);

                    // SingleOrDefault throws when two selected tables share this name. That error
                    // is caught below and returned through exception.
                    var tableToMap = databaseCopyModel.SelectedTables.Where(t => t.Name == fk_referenced_table_name).SingleOrDefault();

                    if (tableToMap != null)
                    {
                        // For example, FK_Orders_Customers, with Customers mapped to Clients,
                        // becomes FK_Orders_Clients.
                        fk.Name = fk_constraint_name.Replace(fk_referenced_table_name, tableToMap.MappingTableName);
                        fk.ReferencedTable = tableToMap.MappingTableName;
                    }
                    else
                    {                        
                        // An unselected referenced table keeps its source name, so it must already
                        // exist on the target for Create to succeed.
                        fk.ReferencedTable = fk_referenced_table_name;
                    }
                    
                    // The Contains check stops a key that was found again from being added twice.
                    if (!foreignKeys.Contains(fk))
                    {
                        foreignKeys.Add(fk);
                        foreignKeysBySourceName.Add(fk_constraint_name, fk);
                    }

                }

                return foreignKeys.ToArray();

            }
            catch (Exception ex)
            {
                exception = ex;
                return foreignKeys.ToArray();
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }

                // The source connection is closed here. Later steps that need it either reopen it
                // or rely on the adapter to open it.
                if (connSource.State == ConnectionState.Open)
                    connSource.Close();
            }

        }

        /// <summary>
        /// Tries to open the Compact database with the given data source and password. It returns
        /// true if the open succeeds. A SqlCeException yields false with its message in exception,
        /// and exception stays empty on success.
        /// </summary>
        public bool IsDatabaseInfoValid(string SourceServerName, string SourceSQLCEPassword, out string exception)
        {
            exception = "";
            // The connection is built outside the try, so errors from building it, and any error
            // other than SqlCeException, go to the caller.
            using (SqlCeConnection conn = new SqlCeConnection(this.CreateConnectionString(SourceServerName, SourceSQLCEPassword)))
            {
                try
                {
                    conn.Open();
                    return true;
                }
                catch (SqlCeException ex)
                {
                    exception = ex.Message;
                    return false;
                }
                finally
                {
                    if (conn.State == ConnectionState.Open) conn.Close();
                }
            }
        }
    }
}

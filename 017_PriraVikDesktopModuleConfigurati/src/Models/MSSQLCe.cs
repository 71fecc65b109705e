// The SQL Server Compact side of the SQLite migration, used by
// SQLiteMigrationViewModel.DoUpdate and SqlLite.CopyRows_SQLITE. 050 has another version for its
// own copy model.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.Linq;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.ModuleConfigurationRepair.Enums;

namespace PriraVik.Desktop.ModuleConfigurationRepair.Models
{
    public class MSSQLCe
    {
        /// <summary>
        /// A new, unopened connection to the program's database, from its saved settings.
        /// </summary>
        public static SqlCeConnection GetConnection()
        {
            var settings = new DatabaseConnection();
            settings.Load();
            return new SqlCeConnection(settings.ConnectionString);
        }

        public static SqlCeConnection GetSqlCeConnection(DatabaseCopyModel databaseCopyModel, ServerDirectionType serverDirection)
        {
            var setting = serverDirection == ServerDirectionType.Source ? databaseCopyModel.SourceDatabaseSetting : databaseCopyModel.DestinationDatabaseSetting;
            var builder = new DbConnectionStringBuilder();
            builder["Data Source"] = setting.ServerName;
            if (!string.IsNullOrEmpty(setting.Password)) builder["Password"] = setting.Password;
            return new SqlCeConnection(builder.ConnectionString);
        }

        /// <summary>
        /// The user tables of the database, less IgnoredTables; on failure the tables read so far
        /// and the exception.
        /// </summary>
        public static List<TableInfo> GetTables(DbConnection connection, out Exception exception)
        {
            exception = null;
            var tables = new List<TableInfo>();
            try
            {
                if (connection.State != ConnectionState.Open) connection.Open();
                using (DbCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE = 'TABLE'";
                    using (DbDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            string name = reader.GetString(0);
                            if (!IgnoredTables.Items.Contains(name)) tables.Add(new TableInfo(name));
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                exception = exp;
            }
            finally
            {
                connection.Close();
            }
            return tables;
        }

        /// <summary>
        /// The tables on one side of the copy, those the job selected marked as in SqlLite.GetTables;
        /// returns their number.
        /// </summary>
        public static int GetTables(DatabaseCopyModel databaseCopyModel, ServerDirectionType serverDirection, out TableInfo[] tables, out Exception exception)
        {
            tables = GetTables(GetSqlCeConnection(databaseCopyModel, serverDirection), out exception).ToArray();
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
        /// All rows of a source table, in a DataSet table of the same name; null and the exception
        /// on failure.
        /// </summary>
        public static DataSet GetTableData(DatabaseCopyModel databaseCopyModel, string tableName, out Exception exception)
        {
            exception = null;
            try
            {
                var data = new DataSet();
                using (SqlCeConnection connection = GetSqlCeConnection(databaseCopyModel, ServerDirectionType.Source))
                using (var adapter = new SqlCeDataAdapter("SELECT * FROM [" + tableName + "]", connection))
                {
                    adapter.Fill(data, tableName);
                }
                return data;
            }
            catch (Exception exp)
            {
                exception = exp;
                return null;
            }
        }
    }
}

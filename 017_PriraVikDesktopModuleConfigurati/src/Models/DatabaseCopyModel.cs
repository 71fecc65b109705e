// The copy job that the SQLite migration runs, the version of 151's
// DatabaseCopyModel that this module's own TableInfo and copy classes use (151's connection
// settings, DatabaseSetting, serve both).
using System.Collections.Generic;
using DatabaseSetting = PriraVik.DatabaseCopy.Business.Models.DatabaseSetting;

namespace PriraVik.Desktop.ModuleConfigurationRepair.Models
{
    public class DatabaseCopyModel
    {
        public DatabaseCopyModel()
        {
            SourceDatabaseSetting = new DatabaseSetting();
            DestinationDatabaseSetting = new DatabaseSetting();
            SelectedTables = new List<TableInfo>();
        }

        /// <summary>The SQL Server Compact database: ServerName is its file.</summary>
        public DatabaseSetting SourceDatabaseSetting { get; set; }

        /// <summary>The SQLite database: ServerName is its file.</summary>
        public DatabaseSetting DestinationDatabaseSetting { get; set; }

        public List<TableInfo> SelectedTables { get; set; }
    }

    /// <summary>
    /// One column of a table, as TableExistAndMatch compares them.
    /// </summary>
    public class ColumnInfo
    {
        public string Name { get; set; }
        public string DataType { get; set; }
        public int MaximumLength { get; set; }
    }
}

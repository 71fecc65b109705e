// The steps of the SQL Server Compact to SQLite migration that its
// callers (SQLiteMigrationViewModel, SqlLite, AfterAuthenticationService) name.
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Data.SQLite;
using System.IO;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Settings;
using Unity;

namespace PriraVik.Desktop.ModuleConfigurationRepair.Models
{
    public static class MigrationHelper
    {
        /// <summary>
        /// The SQLite database the migration writes, beside the SQL Server Compact files.
        /// </summary>
        public static string SQLiteDatabasePath
        {
            get { return Paths.DatabasePath + "Toolbox.sqlite"; }
        }

        public static bool UsingSqlCE()
        {
            var settings = new DatabaseConnection();
            settings.Load();
            return settings.Provider == DatabaseConnection.SqlCompactProvider;
        }

        /// <summary>
        /// Empty when no SQLite database is there yet, else a line naming the one found.
        /// </summary>
        public static string CheckForSQLiteFiles()
        {
            return File.Exists(SQLiteDatabasePath) ? "SQLite database found: " + SQLiteDatabasePath : "";
        }

        /// <summary>
        /// Lays a new, empty SQLite database file where the migration writes; the copy gives it its
        /// tables.
        /// </summary>
        public static bool CopySQLiteDb()
        {
            try
            {
                if (File.Exists(SQLiteDatabasePath)) File.Delete(SQLiteDatabasePath);
                SQLiteConnection.CreateFile(SQLiteDatabasePath);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The copy job: the program's SQL Server Compact database to the new SQLite file.
        /// </summary>
        public static DatabaseCopyModel GetDatabaseCopyModel()
        {
            var settings = new DatabaseConnection();
            settings.Load();
            var model = new DatabaseCopyModel();
            model.SourceDatabaseSetting.ServerName = settings.GetSettingItem(DatabaseConnection.Key_FilePath).Value;
            model.SourceDatabaseSetting.Password = settings.GetSettingItem(DatabaseConnection.Key_Password).Value;
            model.DestinationDatabaseSetting.ServerName = SQLiteDatabasePath;
            return model;
        }

        public static int GetTotalRecords(IEnumerable<TableInfo> tables, SqlCeConnection connection)
        {
            int total = 0;
            try
            {
                connection.Open();
                foreach (TableInfo table in tables)
                {
                    using (SqlCeCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "SELECT COUNT(*) FROM [" + table.Name + "]";
                        total += Convert.ToInt32(command.ExecuteScalar());
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return total;
        }

        /// <summary>
        /// Points the program's database connection at the SQLite file.
        /// </summary>
        public static void SaveDatabaseSettings(IEventAggregator eventAggregator, IUnityContainer container)
        {
            var settings = new DatabaseConnection();
            settings.Load();
            settings.GetSettingItem(DatabaseConnection.Key_Provider).Value = DatabaseConnection.SQLiteProvider;
            settings.GetSettingItem(DatabaseConnection.Key_FilePath).Value = SQLiteDatabasePath;
            settings.GetSettingItem(DatabaseConnection.Key_Password).Value = "";
            settings.Save();
        }

        public static void Restart(IEventAggregator eventAggregator, IUnityContainer container)
        {
            eventAggregator.GetEvent<ExitRestartApplication>().Publish(ModuleName);
        }

        private const string ModuleName = "Module Configuration and Repair";
    }
}

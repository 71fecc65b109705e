/*
 * Helpers for checking and repairing the database schema outside normal migrations. Each query or
 * change builds a fresh context on a connection made from saved connection settings, runs raw SQL
 * and writes the outcome to a size-capped log file. Table and column checks read only the schema
 * of a `where 1=0` query, and the migration check reads `__MigrationHistory`. Failures are caught
 * and logged, then returned as false, -1 or an empty table instead of being thrown, so callers
 * must test return values.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Settings;
using System;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Migrations;
using System.Linq;

namespace PELVAVIO.Shipping.DataProvider.Migrations
{
    public partial class RepairPELVAVIODatabase : IRepairPELVAVIODatabase
    {
        public string LogPath => System.IO.Path.Combine(PriraVik.Client.Infrastructure.Paths.LoggingPath, "DatabaseForceUpdate.log");
        void LogMessage(string msg)
        {
            try
            {
                int start = 0;
                String[] lines = new String[0];
                if (System.IO.File.Exists(LogPath))
                    lines = System.IO.File.ReadAllLines(LogPath);
                if (lines.Length > 100)
                    start = lines.Length - 100;
                String contents = "";
                for (int i = start; i < lines.Length; i++)
                {
                    contents += lines[i] + Environment.NewLine;
                }
                // Entries carry a local timestamp with five fractional-second digits so entries in
                // the same second can be ordered.
                contents += DateTime.Now.ToString("yyyyMMdd HHmmss_fffff") + ":  " + msg + Environment.NewLine;
                // The file is rewritten whole from the trimmed contents instead of appended to.
                System.IO.File.Delete(LogPath);
                System.IO.File.WriteAllText(LogPath, contents);
            }
            catch (Exception ex1)
            {

            }

        }
        private bool AlterTable(string sql)
        {
            try
            {
                // Schema statements report -1 rows even on success, so the statement is run here
                // and only an exception counts as failure.
                using (var context = new AllEntities(Connection))
                {
                    context.Database.ExecuteSqlCommand(sql);
                }
                LogMessage("Alter Database: " + sql);
                return true;
            }
            catch (Exception ex)
            {
                LogMessage("Alter Failed: " + ex.Message);
                return false;
            }

        }
        /// <summary>
        /// Success is judged by whether the history row is present afterwards, not by the row
        /// count, because RunNonQuery logs its own SQL errors and returns -1 instead of throwing.
        /// </summary>
        private bool AddMigration(String migrationID, string sql)
        {
            try
            {
                RunNonQuery(sql);
                return MigrationExists(migrationID);
            }
            catch (Exception ex1)
            {
                LogMessage("Error adding migration `" + migrationID + "`");
                return false;
            }
        }
        private bool MigrationExists(string migrationID)
        {

            // Single quotes are doubled so the ID stays inside the string literal, and a null ID
            // is searched as an empty string.
            string sql = "SELECT * from  [__MigrationHistory] WHERE MigrationID='" + (migrationID ?? "").Replace("'", "''") + "'";
            try
            {
                DataTable dt = GetRows(sql);
                if (dt.Rows.Count > 0)
                {
                    LogMessage("migration `" + migrationID + "` exists in  [__MigrationHistory] `.");
                    return true;
                }
                else
                {
                    LogMessage("migration `" + migrationID + "` DOES NOT EXIST in  [__MigrationHistory] `.");
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogMessage("migration `" + migrationID + "` DOES NOT EXIST in  [__MigrationHistory] `.  " + ex.Message);
            }
            return false;

        }
        /// <summary>
        /// GetRows returns an empty table with no columns when the query fails, so a missing table
        /// also reports the column as missing.
        /// </summary>
        bool ColumnExists(string tableName, string columnName)
        {
            try
            {
                // Closing brackets are doubled so the trimmed name stays one bracketed identifier,
                // and `where 1=0` returns no rows but still carries the column schema.
                String SQL = "Select * from [" + tableName.Trim().Replace("]", "]]") + "] where 1=0";

                DataTable dt = GetRows(SQL);
                if (dt.Columns.Contains(columnName.Trim()))
                {
                    LogMessage("column `" + columnName + "` exists in `" + tableName + "` table.");
                    return true;
                }
                else
                {
                    LogMessage("column `" + columnName + "` DOES NOT EXIST IN `" + tableName + "` table.");
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogMessage("column `" + columnName + "` DOES NOT EXIST IN `" + tableName + "` table.  " + ex.Message);
                return false;
            }
        }

        bool TableExists(string tableName)
        {

            try
            {
                String SQL = "Select * from [" + tableName.Trim().Replace("]", "]]") + "] where 1=0";
                DataTable dt = GetRows(SQL);
                // A table that exists yields at least one column even with zero rows. A failed
                // query gives GetRows' empty table, which falls through to the "does not exist"
                // result.
                if ((dt.Columns != null) && (dt.Columns.Count > 0))
                {
                    LogMessage("Table `" + tableName + "` exists");
                    return true;
                }

            }
            catch (Exception ex)
            {
                LogMessage("Table does not exist. " + ex.Message);
            }
            LogMessage("Table `" + tableName + "` DOES NOT EXIST");
            return false;

        }
        /// <summary>
        /// Each access reloads the settings and returns a new, unopened connection of the
        /// configured provider, so every context gets its own connection.
        /// </summary>
        DbConnection Connection
        {
            get
            {
                DatabaseConnection ds = new DatabaseConnection();
                ((BaseSettingClass)ds).Load(default(SettingsImplementationLevel), "");
                DbProviderFactory factory = DbProviderFactories.GetFactory(ds.Provider);
                var connection = factory.CreateConnection();
                connection.ConnectionString = ds.ConnectionString;
                return connection;
            }
        }
        /// <summary>
        /// Returns the affected-row count, or -1 if the statement throws; in that case the error is
        /// logged twice, once with the SQL and once alone.
        /// </summary>
        public int RunNonQuery(String SQL)
        {
            int rows = -1;
            Exception exception = null;
            using (var context = new AllEntities(Connection))
            {
                try
                {
                    rows = context.Database.ExecuteSqlCommand(SQL);
                }
                catch (Exception ex)
                {
                    exception = ex;
                    String message = "";
                    message = ex.Message;
                    LogMessage(message + "\n " + SQL);
                }
                // SaveChanges runs whether or not the command failed.
                context.SaveChanges();
            }
            if (exception != null)
            {
                LogMessage(exception.Message);
            }
            return rows;
        }
        DataTable GetRows(String SQL)
        {
            DataTable dt = new DataTable();
            Exception exception = null;
            using (var context = new AllEntities(Connection))
            {
                try
                {
                    DbConnection connection = context.Database.Connection;
                    // The context's connection may still be closed, so it is opened before the
                    // command is created.
                    if (connection.State != ConnectionState.Open) connection.Open();
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = SQL;
                        using (var reader = command.ExecuteReader())
                        {
                            // Load copies the reader's columns into the table even when no rows
                            // come back, which the existence checks rely on.
                            dt.Load(reader);
                        }
                    }
                }
                catch (Exception ex)
                {
                    exception = ex;
                    String message = "";
                    message = ex.Message;
                    LogMessage(message + "\n " + SQL);
                }
            }
            if (exception != null)
            {
                LogMessage("Error (GetRows): " + exception.Message);
            }
            return dt;
        }

    }
}

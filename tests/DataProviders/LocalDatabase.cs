using System;
using System.Data.SqlServerCe;
using System.IO;
using PriraVik.Client.Infrastructure.Settings;

namespace PriraVik.Tests.DataProviders
{
    /// <summary>
    /// Makes a local database file (SQL Server Compact, done by SQLite here) with the given tables
    /// and saves it as the program's database connection, which every provider loads. Migrations
    /// do not run over SQLite, so the tables come from SQL.
    /// </summary>
    public static class LocalDatabase
    {
        public static string Create(string folder, params string[] createTables)
        {
            string file = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".sdf");
            string connectionString = "Data Source=" + file;
            new SqlCeEngine(connectionString).CreateDatabase();
            using (var connection = new SqlCeConnection(connectionString))
            {
                connection.Open();
                foreach (string sql in createTables)
                    using (var command = new SqlCeCommand(sql, connection))
                        command.ExecuteNonQuery();
            }

            var settings = new DatabaseConnection();
            settings.GetSettingItem(DatabaseConnection.Key_Provider).Value = DatabaseConnection.SqlCompactProvider;
            settings.GetSettingItem(DatabaseConnection.Key_FilePath).Value = file;
            settings.Save();
            return connectionString;
        }

        public static object Scalar(string connectionString, string sql)
        {
            using (var connection = new SqlCeConnection(connectionString))
            {
                connection.Open();
                using (var command = new SqlCeCommand(sql, connection))
                    return command.ExecuteScalar();
            }
        }
    }
}

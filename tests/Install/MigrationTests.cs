using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Data.SqlServerCe;
using System.Data.SQLite;
using Microsoft.Practices.Prism.Events;
using PriraVik.Desktop.ModuleConfigurationRepair.Models;
using PriraVik.Tests.Data;
using Unity;
using Xunit;

namespace PriraVik.Tests.Install
{
    /// <summary>
    /// 017's SQL Server Compact to SQLite migration, on a local database file the test makes.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class MigrationTests
    {
        [Fact]
        public void MigrationCopiesTheLocalDatabaseIntoANewSQLiteDatabase()
        {
            string file = LocalDatabase.Create();
            using (var connection = new SqlCeConnection("Data Source=" + file))
            {
                connection.Open();
                foreach (string name in new[] { "alice", "bob" })
                    using (var command = new SqlCeCommand("INSERT INTO Users (UserName, Password, NaCl, Disabled) VALUES (@name, 'x', 'y', 0)", connection))
                    {
                        command.Parameters.AddWithValue("@name", name);
                        command.ExecuteNonQuery();
                    }
            }
            IUnityContainer container = LocalDatabase.Container();

            // As the migration popup's DoUpdate runs it.
            Assert.True(MigrationHelper.CopySQLiteDb());
            Exception error;
            var tables = MSSQLCe.GetTables(MSSQLCe.GetConnection(), out error);
            Assert.Null(error);
            DatabaseCopyModel model = MigrationHelper.GetDatabaseCopyModel();
            model.SelectedTables = tables;
            var result = new SqlLite(container.Resolve<IEventAggregator>(), container).CopyRows(model);

            Assert.Null(result.Exception);
            Assert.Equal(2, result.RowsCopied);
            Assert.DoesNotContain(tables, t => t.Name == "Countries");
            using (var sqlite = new SQLiteConnection("Data Source=" + model.DestinationDatabaseSetting.ServerName))
            using (var command = new SQLiteCommand("SELECT UserName FROM Users ORDER BY UserName", sqlite))
            {
                sqlite.Open();
                var names = new List<string>();
                using (var reader = command.ExecuteReader())
                    while (reader.Read()) names.Add(reader.GetString(0));
                Assert.Equal(new[] { "alice", "bob" }, names);
            }
        }

        [Fact]
        public void ForeignKeysOfATableFollowTheTablesTheyReference()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sqlite");
            ForeignKeyViolation[] all;
            using (var sqlite = new SQLiteConnection("Data Source=" + file))
            {
                sqlite.Open();
                using (var command = new SQLiteCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Toolbox-SQLite.sql")), sqlite))
                    command.ExecuteNonQuery();
                all = sqlite.GetSchema("ForeignKeys").Rows.Cast<DataRow>().Select(r => new ForeignKeyViolation(r)).ToArray();
            }
            var walk = typeof(SqlLite).GetMethod("GetForeignKeys", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly);

            // UserGroups → Groups (which also names itself) and Users → AddressBooks, which names both again.
            var keys = (ForeignKeyViolation[])walk.Invoke(null, new object[] { all, "UserGroups" });

            Assert.Equal(new[] { "AddressBooks", "Groups", "UserGroups", "Users" }, keys.Select(k => k.TABLE_NAME).Distinct().OrderBy(n => n));
        }
    }
}

using System;
using System.Data.SqlServerCe;
using System.IO;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using Unity;
using Unity.Lifetime;

namespace PriraVik.Tests.Data
{
    /// <summary>
    /// The program's default local database for the data tests: a SQL Server Compact file (the
    /// stand-in over SQLite) made with the schema script that 017 embeds, named in the saved
    /// database connection settings that every provider loads; and a container holding what the
    /// program registers before its modules start. The tests resolve 006's provider classes from it:
    /// the module itself cannot be made under Mono, as IBaseModule names PresentationCore's
    /// BitmapFrame.
    /// </summary>
    internal static class LocalDatabase
    {
        public static string Create()
        {
            string file = Path.Combine(Path.GetTempPath(), "PriraVikDataTests", Guid.NewGuid().ToString("N") + ".sdf");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            new SqlCeEngine("Data Source=" + file).CreateDatabase();
            using (var connection = new SqlCeConnection("Data Source=" + file))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Toolbox-SQLite.sql"));
                command.ExecuteNonQuery();
            }

            var settings = new DatabaseConnection();
            settings.GetSettingItem(DatabaseConnection.Key_Provider).Value = DatabaseConnection.SqlCompactProvider;
            settings.GetSettingItem(DatabaseConnection.Key_FilePath).Value = file;
            // Most providers load the connection at the global level, the location provider at the
            // system level.
            settings.Save();
            settings.Save(SettingsImplementationLevel.System);
            return file;
        }

        public static IUnityContainer Container()
        {
            var container = new UnityContainer();
            container.RegisterInstance<IEventAggregator>(new EventAggregator());
            container.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            // The settings provider takes the shell's commands but no data job calls them.
            container.RegisterInstance<IApplicationCommands>(null);
            container.RegisterType<IUser, PriraVik.Client.Infrastructure.Authentication.User>(new ContainerControlledLifetimeManager());
            container.RegisterType<IUserSecurityPermissions, UserSecurityPermissions>(new ContainerControlledLifetimeManager());
            container.RegisterType<IEncryptionHelper, EncryptionHelper>();
            return container;
        }
    }
}

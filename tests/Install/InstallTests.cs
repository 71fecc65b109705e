using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.EULA.GUI.Services;
using PriraVik.Desktop.Purge;
using PriraVik.Desktop.Purge.Events;
using PriraVik.Desktop.Purge.Models;
using PriraVik.EULA.BusinessObjects;
using PriraVik.EULA.BusinessObjects.DataProviders;
using PriraVik.EULA.SQLProvider.Providers;
using PriraVik.Tests.Data;
using Unity;
using Xunit;

namespace PriraVik.Tests.Install
{
    /// <summary>
    /// The EULA check after sign-in (009) and the database purge (020), each on a local database
    /// file the test makes.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class InstallTests
    {
        private static EulaItem Eula(string group, string version)
        {
            return new EulaItem { EULAGroupID = group, UniqueEULAID = group + "-" + version, Title = group, Version = new ModuleVersion(version), FilePath = "" };
        }

        /// <summary>
        /// Through the mass-install path, which records what is pending instead of opening the
        /// accept popup: the popup's view model names PresentationCore types, which Mono lacks.
        /// </summary>
        [Fact]
        public void EulaCheckTakesEachGroupsNewestVersionAgainstTheAcceptedOne()
        {
            LocalDatabase.Create();
            var catalog = new EULACatalog();
            foreach (var item in new[] { Eula("Core", "2.0.0.0"), Eula("Core", "1.0.0.0"), Eula("Rates", "1.0.0.0") }) catalog.Add(item);
            catalog.Save();
            IUnityContainer container = LocalDatabase.Container();
            container.RegisterType<IEULAProvider, EULAProvider>();
            IEULAProvider database = container.Resolve<IEULAProvider>();
            foreach (var accepted in new[] { Eula("Core", "1.0.0.0"), Eula("Rates", "1.0.0.0") })
                database.Insert(new AcceptedEULA { EULAGroupID = accepted.EULAGroupID, EULAID = accepted.UniqueEULAID, MachineName = Environment.MachineName, Title = accepted.Title, Version = accepted.Version });
            string massInstall = Paths.SettingsPath + "\\MassInstall.txt";
            File.WriteAllText(massInstall, "");
            bool popup = false;
            container.Resolve<IEventAggregator>().GetEvent<OpenPopupWindow>().Subscribe(p => popup = true, ThreadOption.PublisherThread, true);

            try
            {
                container.Resolve<CheckEULAService>().CheckEULAStatus();
                for (int i = 0; i < 300 && database.Get(Environment.MachineName).Count < 3; i++) Thread.Sleep(100);
            }
            finally
            {
                File.Delete(massInstall);
            }

            Thread.Sleep(500);
            Assert.Equal(new[] { "Core-1.0.0.0", "Core-2.0.0.0", "Rates-1.0.0.0" }, database.Get(Environment.MachineName).Select(k => k.EULAID).OrderBy(k => k));
            Assert.Equal(new ModuleVersion("2.0.0.0"), database.AcceptedVersion(Environment.MachineName, "Core"));
            Assert.False(popup);
        }

        [Fact]
        public void PurgeDeletesShipmentsOlderThanTheKeptDays()
        {
            string file = LocalDatabase.Create();
            using (var connection = new SqlCeConnection("Data Source=" + file))
            {
                connection.Open();
                foreach (string table in new[] { "ShipmentItems", "OpenShipmentItems" })
                {
                    using (var create = new SqlCeCommand("CREATE TABLE " + table + " (ID int IDENTITY(1,1) PRIMARY KEY, TrackingNumber nvarchar(40), ShipDate datetime)", connection))
                        create.ExecuteNonQuery();
                    foreach (int age in new[] { 40, 16, 3 })
                        using (var insert = new SqlCeCommand("INSERT INTO " + table + " (TrackingNumber, ShipDate) VALUES (@number, @date)", connection))
                        {
                            insert.Parameters.AddWithValue("@number", "T" + age);
                            insert.Parameters.AddWithValue("@date", DateTime.Now.Date.AddDays(-age).AddHours(9));
                            insert.ExecuteNonQuery();
                        }
                }
            }
            IUnityContainer container = LocalDatabase.Container();
            container.RegisterType<ISQLConnection, SQLProvider>();
            File.Delete(Paths.SettingsPath + "\\DatatbasePurgeSettings.xml");
            var done = new ManualResetEventSlim();
            container.Resolve<IEventAggregator>().GetEvent<PurgeCompleteEvent>().Subscribe(s => done.Set(), ThreadOption.PublisherThread, true);
            var purge = container.Resolve<PurgeService>();

            // The shipping interval keeps 15 days by default.
            purge.Purge("ShipmentItems");

            Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
            foreach (string table in new[] { "ShipmentItems", "OpenShipmentItems" })
                Assert.Equal(new[] { "T3" }, container.Resolve<ISQLConnection>().GetRows("SELECT TrackingNumber FROM " + table).Rows.Cast<System.Data.DataRow>().Select(r => (string)r[0]));
            Assert.Equal(DateTime.Now.Date, purge.PurgeSettings.ShippingLastPurgedDate);
        }
    }
}

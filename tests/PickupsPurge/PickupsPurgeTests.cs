using System;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Purge;
using PriraVik.Desktop.Purge.Events;
using PriraVik.Desktop.Purge.Models;
using PriraVik.Tests.Data;
using Unity;
using Xunit;

namespace PriraVik.Tests.PickupsPurge
{
    /// <summary>
    /// 020's pickups purge, on a local database file the test makes.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class PickupsPurgeTests
    {
        [Fact]
        public void PickupsPurgeKeepsThePickupsInsideTheSavedInterval()
        {
            string file = LocalDatabase.Create();
            using (var connection = new SqlCeConnection("Data Source=" + file))
            {
                connection.Open();
                using (var create = new SqlCeCommand("CREATE TABLE PickupItems (ID int IDENTITY(1,1) PRIMARY KEY, CompanyName nvarchar(40), InsertDate datetime)", connection))
                    create.ExecuteNonQuery();
                foreach (int age in new[] { 40, 20, 3 })
                    using (var insert = new SqlCeCommand("INSERT INTO PickupItems (CompanyName, InsertDate) VALUES (@name, @date)", connection))
                    {
                        insert.Parameters.AddWithValue("@name", "P" + age);
                        insert.Parameters.AddWithValue("@date", DateTime.Now.Date.AddDays(-age).AddHours(9));
                        insert.ExecuteNonQuery();
                    }
            }
            IUnityContainer container = LocalDatabase.Container();
            container.RegisterType<ISQLConnection, SQLProvider>();
            File.Delete(Paths.SettingsPath + "\\DatatbasePurgeSettings.xml");
            var done = new ManualResetEventSlim();
            container.Resolve<IEventAggregator>().GetEvent<PurgeCompleteEvent>().Subscribe(s => done.Set(), ThreadOption.PublisherThread, true);
            var purge = container.Resolve<PurgeService>();

            // As the purge window saves an interval of 30 days before it purges.
            purge.PurgeSettings.PickupsPurgeInterval = 30;
            purge.Purge("PickupItems");

            Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
            Assert.Equal(new[] { "P20", "P3" }, container.Resolve<ISQLConnection>().GetRows("SELECT CompanyName FROM PickupItems ORDER BY CompanyName").Rows.Cast<System.Data.DataRow>().Select(r => (string)r[0]));
        }
    }
}

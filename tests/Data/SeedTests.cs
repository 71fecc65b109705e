using System.Linq;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using Unity;
using Xunit;

namespace PriraVik.Tests.Data
{
    /// <summary>
    /// 053's seed made and started as 005's InstallSeed does, loading the city.dat it ships.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class SeedTests
    {
        [Fact]
        public void CitySeedLoadsItsCountryOnce()
        {
            LocalDatabase.Create();
            var container = LocalDatabase.Container();
            container.RegisterType<IDatabaseSQLProvider, PriraVik.Data.SQLProvider.SQLProvider>();
            container.RegisterType<IDatabaseUpdateSeedProvider, PriraVik.Data.SQLProvider.SeedProvider>();
            container.RegisterType<ILocationProvider, PriraVik.Data.SQLProvider.LocationProvider>();
            var locations = container.Resolve<ILocationProvider>();
            locations.Country_Insert(new Country { Code = "US", Name = "UNITED STATES" });
            locations.State_Insert(new State { Code = "TN", Name = "Tennessee", CountryCode = "US" });

            for (int run = 0; run < 2; run++)
            {
                var seed = (ISeedDatabase)System.Activator.CreateInstance(typeof(SeedCities.CityStateZip));
                seed.Container = container;
                seed.EventAggregator = container.Resolve<IEventAggregator>();
                seed.Logger = container.Resolve<ILogger>();
                seed.Seed("job");
            }

            var cities = locations.City_GetByCountry("US");
            Assert.Equal(4, cities.Count);
            Assert.Equal("TN", cities.Single(k => k.CityName == "Memphis").State.Code);
            Assert.True(container.Resolve<IDatabaseUpdateSeedProvider>().SeedExists("CityStateZip_US_20190410"));
        }
    }
}

using System.Linq;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Tests.Data;
using Unity;
using Xunit;

namespace PriraVik.Tests.CityService
{
    /// <summary>
    /// 006's city service, registered as its module registers it, over a local database.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class CityServiceTests
    {
        private static IUnityContainer Container()
        {
            LocalDatabase.Create();
            var container = LocalDatabase.Container();
            container.RegisterType<ILocationProviderNonpostalAwareCityNames, PriraVik.Data.SQLProvider.LocationProvider>();
            container.RegisterType<ILocationProvider, PriraVik.Data.SQLProvider.LocationProvider>();
            container.RegisterType<ICityService, PriraVik.Data.SQLProvider.CityService>();
            return container;
        }

        [Fact]
        public void PostalCodeLookupFindsTheSeededCityAndState()
        {
            var container = Container();
            container.RegisterType<IDatabaseSQLProvider, PriraVik.Data.SQLProvider.SQLProvider>();
            container.RegisterType<IDatabaseUpdateSeedProvider, PriraVik.Data.SQLProvider.SeedProvider>();
            var locations = container.Resolve<ILocationProvider>();
            locations.Country_Insert(new Country { Code = "US", Name = "UNITED STATES" });
            locations.State_Insert(new State { Code = "TN", Name = "Tennessee", CountryCode = "US" });
            var seed = new SeedCities.CityStateZip(container.Resolve<ILogger>(), container, container.Resolve<IEventAggregator>());
            seed.Seed("job");

            // As the postal code lookup popup asks: the country and the postal code typed.
            var cities = container.Resolve<ICityService>().Get(new CitySearchCriteria { CountryCode = "US", PostalCode = "38116" });

            var city = Assert.Single(cities);
            Assert.Equal("Memphis", city.CityName);
            Assert.Equal("TN", city.StateCode);
            Assert.Equal("Tennessee", city.StateName);
            Assert.NotNull(city.StateID);
        }

        [Fact]
        public void UnknownPostalCodeFindsNothingAndNoPostalCodeGivesTheCountrysCityNames()
        {
            var container = Container();
            container.Resolve<ILocationProvider>().Country_Insert(new Country { Code = "GB", Name = "UNITED KINGDOM" });
            container.Resolve<ILocationProvider>().City_Insert(new CityStateCountryPair { CityName = "Westminster", PostalCode = "SW1A1AA", Country = new Country { Code = "GB" } });
            container.Resolve<ILocationProviderNonpostalAwareCityNames>().City_Insert(new CityStateCountryPair { CityName = "London", Country = new Country { Code = "GB" } });
            var service = container.Resolve<ICityService>();

            Assert.Empty(service.Get(new CitySearchCriteria { CountryCode = "GB", PostalCode = "SW1A" }));
            Assert.Equal(new[] { "London" }, service.Get(new CitySearchCriteria { CountryCode = "GB", PostalCode = "" }).Select(k => k.CityName));
        }
    }
}

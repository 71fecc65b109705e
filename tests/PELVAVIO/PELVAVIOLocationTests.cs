using System;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Location.DataProvider;
using PELVAVIO.Location.DataProvider.Models;
using PELVAVIO.Location.DataProvider.Services;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using PriraVik.Tests.Infrastructure;
using Unity;
using Unity.Lifetime;
using Xunit;

namespace PriraVik.Tests.PELVAVIO
{
    /// <summary>
    /// 076's city, postal code and currency lookups on the location database that ships beside its
    /// assembly (PELVAVIOLocationData.sdf), registered as 076's module registers them.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class PELVAVIOLocationTests
    {
        public PELVAVIOLocationTests(SettingsFolderFixture folder) { }

        internal static IUnityContainer Container()
        {
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            c.RegisterInstance<IApplicationCommands>(null);
            c.RegisterType<IDispatcher, ToolboxDispatcher>();
            c.RegisterType<ISQLCELocationProvider, dataSetProviderCE>(new ContainerControlledLifetimeManager());
            c.RegisterType<ILocationProvider, CityGetLocationProviderMSSqlCE>();
            c.RegisterType<ICurrencyProvider, CityGetLocationProviderMSSqlCE>();
            return c;
        }

        [Fact]
        public void ACityIsFoundByAPostalCodeInsideItsRangeWithItsRouting()
        {
            var cities = Container().Resolve<ILocationProvider>();

            var found = cities.GetCities(new CitySearchCriteria { CountryCode = " us ", PostalCode = "90015" });
            var city = Assert.Single(found);
            Assert.Equal("Los Angeles", city.CityName);
            Assert.Equal("CA", city.StateCode);
            Assert.Equal("90015", city.PostalCode);

            // A code outside every range finds nothing; the routing row joins where there is one.
            Assert.Empty(cities.GetCities(new CitySearchCriteria { CountryCode = "US", PostalCode = "90100" }));
            var newYork = Assert.Single(cities.GetCities(new CitySearchCriteria { CountryCode = "US", CityName = "New" }));
            Assert.Equal("NYC", newYork.DomDestinationDepotAlpha);
            Assert.Equal(104, newYork.DomDestinationDepotNumeric);
        }

        [Fact]
        public void APostalCodeIsCheckedAgainstTheCountrysMasks()
        {
            var cities = Container().Resolve<ILocationProvider>();

            string code = cities.EnsurePostalCodeinCorrectFormat("DE", "10117", out string mask, out Exception error);
            Assert.Null(error);
            Assert.Equal("10117", code);
            Assert.Equal("NNNNN", mask);

            // A shape the country has no mask for comes back as typed, with an error.
            cities.EnsurePostalCodeinCorrectFormat("DE", "AB1", out mask, out error);
            Assert.NotNull(error);
        }

        [Fact]
        public void ACountrysCurrencyIsReadFromTheDatabase()
        {
            var currencies = Container().Resolve<ICurrencyProvider>();

            var pound = currencies.Currency_GetByCountryCode("GB");
            Assert.Equal("GBP", pound.CurrencyAbbrev);
            Assert.Equal(826, pound.CurrencyNumber);
            Assert.Equal(2, pound.CurrencyMnrUnits);
            Assert.False(pound.IsFund);
            Assert.Null(currencies.Currency_GetByCountryCode("FR"));
            Assert.Equal(3, currencies.Currency_Get().Count);
        }
    }
}

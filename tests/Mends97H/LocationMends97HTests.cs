using System.Linq;
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Location.DataProvider;
using PELVAVIO.Location.DataProvider.Models;
using PELVAVIO.Location.DataProvider.Services;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using PriraVik.Tests.Infrastructure;
using Unity;
using Unity.Lifetime;
using Xunit;

namespace PriraVik.Tests.Mends97H
{
    /// <summary>076's city search on the location database that ships beside its assembly.</summary>
    [Collection("Infrastructure settings folder")]
    public class LocationMends97HTests
    {
        public LocationMends97HTests(SettingsFolderFixture folder) { }

        private static ILocationProvider Cities()
        {
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            c.RegisterInstance<IApplicationCommands>(null);
            c.RegisterType<IDispatcher, ToolboxDispatcher>();
            c.RegisterType<ISQLCELocationProvider, dataSetProviderCE>(new ContainerControlledLifetimeManager());
            c.RegisterType<ILocationProvider, CityGetLocationProviderMSSqlCE>();
            return c.Resolve<ILocationProvider>();
        }

        [Fact]
        public void ACodeTypedWithAHyphenWhereTheMaskHasNoneIsSearchedWithoutFailing()
        {
            // "10-11" has the length of Germany's mask NNNNN only while the hyphen is counted.
            var found = Cities().GetCities(new CitySearchCriteria { CountryCode = "DE", PostalCode = "10-11" });

            Assert.Empty(found);
        }

        [Fact]
        public void ARangeCityFoundWithoutACodeGetsNoCodeOfAnEarlierCity()
        {
            // New York's row is the single code 10001, Los Angeles' the range 90001-90099.
            var found = Cities().GetCities(new CitySearchCriteria { CountryCode = "US" });

            Assert.Equal("10001", found.Single(k => k.CityName == "New York").PostalCode);
            Assert.Equal("", found.Single(k => k.CityName == "Los Angeles").PostalCode);
        }
    }
}

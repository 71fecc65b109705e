using System.Linq;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using PriraVik.Tests.Infrastructure;
using Unity;
using Xunit;

namespace PriraVik.Tests.PELVAVIO
{
    /// <summary>076's city search on the location database that ships beside its assembly.</summary>
    [Collection("Infrastructure settings folder")]
    public class PELVAVIOLocationSearchTests
    {
        public PELVAVIOLocationSearchTests(SettingsFolderFixture folder) { }

        private static ILocationProvider Cities()
        {
            return PELVAVIOLocationTests.Container().Resolve<ILocationProvider>();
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

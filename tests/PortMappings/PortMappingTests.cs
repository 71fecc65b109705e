using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Tests.DataProviders;
using PriraVik.Tests.Infrastructure;
using Unity;
using Xunit;

namespace Tests.PortMappings
{
    /// <summary>
    /// 027's port mapping provider on a database file the test makes, as the import and the
    /// port mapping screen insert rows.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class PortMappingTests
    {
        private const string PortMappings = "CREATE TABLE \"PortMappings\" (\"ID\" INTEGER PRIMARY KEY AUTOINCREMENT, \"InsertDate\" DATETIME, \"PostalCode\" TEXT, \"CountryCode\" TEXT, \"StateCode\" TEXT, \"CityName\" TEXT, \"Station\" TEXT, \"IORCode\" TEXT, \"ServiceCommitCode\" TEXT)";

        private readonly SettingsFolderFixture _folder;

        public PortMappingTests(SettingsFolderFixture folder)
        {
            _folder = folder;
        }

        [Fact]
        public void MappingsWithoutStateAndWithAShorterPostalCodeAreBothKept()
        {
            LocalDatabase.Create(_folder.Root, PortMappings);
            var c = ShippingProviderTests.Module(out IEventAggregator events);
            try
            {
                var mappings = c.Resolve<IPortMappingProvider>();
                mappings.Insert(new PortMapping { CountryCode = "GB", PostalCode = "SW1A1AA", Station = "LHR" });
                mappings.Insert(new PortMapping { CountryCode = "GB", PostalCode = "SW1", Station = "LCY" });

                var stored = mappings.Get("GB");
                Assert.Equal(2, stored.Count);
                Assert.Equal("LHR", stored.Find(m => m.PostalCode == "SW1A1AA").Station);
                Assert.Equal("", stored[0].StateCode);
            }
            finally
            {
                events.GetEvent<ExitApplicationNotification>().Publish("");
            }
        }
    }
}

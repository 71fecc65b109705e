using PriraVik.Beacon.BusinessObjects;
using Xunit;

namespace PriraVik.Tests.Beacon
{
    /// <summary>148's imported shipment, copied as the Beacon screen copies its manual entry.</summary>
    public class ImportedShipmentTests
    {
        [Fact]
        public void ACloneKeepsAGroupingIDSetOnAnotherDay()
        {
            var entry = new ImportedShipment { EmployeeID = "12345678901234", RecordGroupingID = "12345678901234_2020_01_02" };

            ImportedShipment clone = entry.Clone();

            Assert.Equal("12345678901234", clone.EmployeeID);
            Assert.Equal("12345678901234_2020_01_02", clone.RecordGroupingID);
        }
    }
}

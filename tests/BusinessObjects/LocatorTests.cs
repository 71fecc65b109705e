using System.Collections.Generic;
using PriraVik.BusinessObjects.Locator;
using PriraVik.Client.Infrastructure.Integration;
using Xunit;

namespace PriraVik.Tests.BusinessObjects
{
    public class LocatorTests
    {
        [Fact]
        public void ExportValuesKeepTheFirstValueOfEachDescription()
        {
            var reply = new LocationReply();
            reply.ImportValues.Add(new BatchImportedValue { Description = "Zip", Value = "78701" });
            reply.ImportValues.Add(new BatchImportedValue { Description = "Zip", Value = "99999" });
            reply.ImportValues.Add(new BatchImportedValue { Description = "City", Value = "Austin" });

            Dictionary<string, object> export = reply.ImportValuesToExportOrPrint;

            Assert.Equal(2, export.Count);
            Assert.Equal("78701", export["Zip"]);

            reply.ImportValues = null;
            Assert.Empty(reply.ImportValuesToExportOrPrint);
        }

        [Fact]
        public void ALocationIsPrintedAndClonedWithItsHoursAndAddress()
        {
            var location = new Location { Name = "Ship Center", Address1 = "1 Main", City = "Austin", State = "TX", Zip = "78701", WeekdayHours = "8-5" };
            var copy = location.Clone();
            location.City = "Dallas";

            Assert.Equal("Austin", copy.City);
            Assert.Contains("Austin, TX  78701\n", copy.FormattedString);
            Assert.Contains("Weekday Hours: 8-5\n", copy.FormattedString);
        }
    }
}

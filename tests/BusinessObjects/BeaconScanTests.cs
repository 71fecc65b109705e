using System.Collections.Generic;
using PriraVik.Beacon.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using Xunit;

namespace PriraVik.Tests.BusinessObjects
{
    public class BeaconScanTests
    {
        [Theory]
        // 50x40x30 cm / 5000 = 12 kg = 5.44 lb: pounds go up in half steps.
        [InlineData(WeightType.LB, 50, 5.5)]
        // 51x40x30 cm / 5000 = 12.24 kg: kilograms go up to the next whole.
        [InlineData(WeightType.KG, 51, 13)]
        public void Rex82DimensionalWeightRoundsUpByUnit(WeightType unit, double length, double expected)
        {
            var scan = new Rex82 { OriginalWeightUnitsOfMeasure = unit };
            scan.PackageDimensions = new Dimensions { Length = length, Width = 40, Height = 30, Divisor = 5000, UnitOfMeasure = DimensionMeasurementType.CM };

            Assert.Equal(expected, scan.ComputedDimensionalWeight);
        }

        [Fact]
        public void UploadReplyIsAnErrorOnlyForFailureOrError()
        {
            var reply = new UploadScanReply
            {
                HighestSeverity = SeverityType.WARNING,
                Message = new List<Messages> { new Messages { Severity = SeverityType.SUCCESS, Message = "Saved" }, new Messages { Severity = SeverityType.ERROR, Message = "Bad zip" } }
            };
            Assert.False(reply.Error);
            Assert.Equal("Saved;ERROR: Bad zip;", reply.MessageString);

            reply.HighestSeverity = SeverityType.FAILURE;
            Assert.True(reply.Error);
        }
    }
}

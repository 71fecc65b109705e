using System;
using System.IO;
using System.Xml.Serialization;
using PriraVik.BusinessObjects.Pickup;
using Xunit;
using PickupModel = PriraVik.BusinessObjects.Pickup.Models.Pickup;

namespace PriraVik.Tests.BusinessObjects
{
    public class PickupTests
    {
        [Fact]
        public void AStoredPickupSurvivesTheXmlTheBatchErrorListKeeps()
        {
            // The batch error provider stores the pickup of a failed row as XML and reads it back.
            var pickup = new PickupModel { CompanyName = "Acme", Street1 = "1 Main", City = "Austin", PackageCount = 3, BuildingPart = BuildingPartCode.SUITE, CarrierCode = CarrierCodeType.FDXG, ReadyTimestamp = new DateTime(2020, 3, 5, 9, 30, 0) };
            pickup.TotalWeight.Units = WeightUnits.LB;
            pickup.TotalWeight.Value = 12.5m;

            var serializer = new XmlSerializer(typeof(PickupModel));
            var xml = new StringWriter();
            serializer.Serialize(xml, pickup);
            var back = (PickupModel)serializer.Deserialize(new StringReader(xml.ToString()));

            Assert.Equal("Acme", back.CompanyName);
            Assert.Equal(3, back.PackageCount);
            Assert.Equal(BuildingPartCode.SUITE, back.BuildingPart);
            Assert.Equal(CarrierCodeType.FDXG, back.CarrierCode);
            Assert.Equal(new DateTime(2020, 3, 5, 9, 30, 0), back.ReadyTimestamp);
            Assert.Equal(WeightUnits.LB, back.TotalWeight.Units);
            Assert.Equal(12.5m, back.TotalWeight.Value);
        }

        [Fact]
        public void AWeightAScreenSetsIsMarkedForTheEngineToSend()
        {
            // The LTL pickup from shipping sets a line item's weight without the Specified flags;
            // the engine only sends a weight whose flags are set.
            var request = new CreatePickupRequest();
            var item = new FreightPickupLineItem { Weight = new Weight() };
            Assert.False(item.Weight.ValueSpecified);

            item.Weight.Value = 40m;
            item.Weight.Units = WeightUnits.KG;

            Assert.True(item.Weight.ValueSpecified && item.Weight.UnitsSpecified);
            Assert.False(request.TotalWeight.ValueSpecified);
            Assert.Empty(new CreatePickupReply().Notifications);
        }
    }
}

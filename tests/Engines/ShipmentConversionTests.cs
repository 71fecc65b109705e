using System.Collections.Generic;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Shipping.WebServices.Labels;
using PriraVik.Shipping.WebServices.Labels.WebServicesConversion;
using Unity;
using Xunit;
using WebShip = PriraVik.Shipping.WebServices.Labels.WebShip;

namespace PriraVik.Tests.Engines
{
    public class ShipmentConversionTests
    {
        private static Shipment GroundShipment()
        {
            Shipment s = new Shipment { ID = "T1", Service = ServiceType.Ground, PackageType = PackageTypes.CustomerPackaging, DropOffType = DropOffTypes.RegularPickup };
            s.Sender.AccountNumber = "123456789";
            s.Sender.Country = "US";
            s.Recipient.Address1 = "2 Elm St";
            s.Recipient.City = "Dallas";
            s.Recipient.Country = "US";
            s.Packages.Add(new Package { Weight = 5, WeightType = WeightType.LBS });
            return s;
        }

        [Fact]
        public void ShipRequestCarriesServicePackagingAndPackageWeight()
        {
            WebShip.RequestedShipment request = ShipmentConversion.MapToWebShipment(GroundShipment(), 1, new Sender());

            Assert.Equal("PRIRAVIK_GROUND", request.ServiceType);
            Assert.Equal("YOUR_PACKAGING", request.PackagingType);
            Assert.Equal(5M, request.RequestedPackageLineItems[0].Weight.Value);
            Assert.Equal(WebShip.WeightUnits.LB, request.RequestedPackageLineItems[0].Weight.Units);
            Assert.Equal("1", request.RequestedPackageLineItems[0].SequenceNumber);
        }

        [Fact]
        public void ShipReplyGivesTrackingNumberAndShipmentCharges()
        {
            Shipment shipment = GroundShipment();
            WebShip.ProcessShipmentRequest request = new WebShip.ProcessShipmentRequest { ClientDetail = new WebShip.ClientDetail { MeterNumber = "998877" } };
            WebShip.ProcessShipmentReply reply = new WebShip.ProcessShipmentReply
            {
                CompletedShipmentDetail = new WebShip.CompletedShipmentDetail
                {
                    OperationalDetail = new WebShip.ShipmentOperationalDetail { UrsaPrefixCode = "XH", UrsaSuffixCode = "SGFA" },
                    CompletedPackageDetails = new[]
                    {
                        new WebShip.CompletedPackageDetail { TrackingIds = new[] { new WebShip.TrackingId { TrackingNumber = "794600000001" } }, OperationalDetail = new WebShip.PackageOperationalDetail() }
                    },
                    ShipmentRating = new WebShip.ShipmentRating
                    {
                        ShipmentRateDetails = new[]
                        {
                            new WebShip.ShipmentRateDetail
                            {
                                RateType = WebShip.ReturnedRateType.PAYOR_ACCOUNT_SHIPMENT,
                                TotalBaseCharge = new WebShip.Money { Amount = 10.00M },
                                TotalNetFreight = new WebShip.Money { Amount = 11.50M },
                                TotalNetPriraVikCharge = new WebShip.Money { Amount = 12.34M }
                            }
                        }
                    }
                }
            };

            ShipmentReply result = ShipmentConversion.MapToShippingReply(Engine(), shipment, false, request, reply);

            Assert.False(result.Error);
            Assert.Equal(ShipmentStatus.Shipped, result.Status);
            Assert.Equal("998877", result.MeterNumber);
            Assert.Equal("XH", result.URSA.URSAPrefix);
            Assert.Equal("794600000001", Assert.Single(result.Packages).TrackingNumber.Number);
            Assert.Equal(12.34M, result.Charges.NetCharge.NetCharge);
        }

        internal static Ship Engine()
        {
            UnityContainer container = new UnityContainer();
            container.RegisterInstance<IProfileSettingsService>(new NoProfile());
            return new Ship(container, null, null);
        }

        /// <summary>A profile with no items, which the document step of the reply reads.</summary>
        private class NoProfile : IProfileSettingsService
        {
            public List<ProfileItem> ProfileItems { get; set; } = new List<ProfileItem>();
            public void SetProfileItems(IUnityContainer container, Profile currentProfile, int id = -1) { }
            public int ProfileGetInt(string ID) => 0;
            public double ProfileGetDouble(string ID) => 0;
            public bool ProfileItemSet(string ID) => false;
            public string ProfileGetString(string ID) => "";
            public bool ProfileItemEnabled(string ID) => false;
            public decimal ProfileGetDecimal(string ID) => 0;
            public bool ProfileGetBool(string ID) => false;
            public bool ProfileItemBehaviourEnabled(string ID) => false;
        }
    }
}

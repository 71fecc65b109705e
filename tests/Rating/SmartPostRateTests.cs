using System.Collections.ObjectModel;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Desktop.Rating.Models;
using PriraVik.Desktop.Rating.Utilities;
using PriraVik.Rating.BusinessObjects.Models;
using PriraVik.Rating.WebServices;
using PriraVik.Rating.WebServices.WebRate;
using Unity;
using Xunit;

namespace PriraVik.Tests.Rating
{
    /// <summary>
    /// Rate All from a sender with a SmartPost hub quotes SmartPost as the lightweight parcel
    /// select the rates screen sets, which 026's rate request sends as parcel select.
    /// </summary>
    public class SmartPostRateTests
    {
        [Fact]
        public void RateAllFromASenderWithAHubAsksForParcelSelect()
        {
            // What the screen's Quote does: the builder fills the shipment from the screen and the
            // current sender, the converter makes the shipment that Rate All hands the engine.
            var c = new UnityContainer();
            var sender = new CurrentSenderService();
            sender.SetSender(new Sender { AccountNumber = "123456789", Country = "US", PostalCode = "38017", City = "Collierville", State = "TN", SmartPostHubID = "5531" });
            c.RegisterInstance<ICurrentSender>(sender);
            var us = new Country { Code = "US", Name = "United States" };
            var screen = new RatingScreenInformation { SelectedSenderCountry = us, SelectedRecipientCountry = us, SenderZip = "38017", RecipientZip = "10001", SelectedServiceType = ServiceType.AllServices };
            var lite = new ShipmentLite();
            var builder = new ShipmentLiteBuilder(c);
            builder.GetShipment(ref lite, screen, null, false);
            builder.AddPackages(ref lite, screen, new ObservableCollection<RatingPackage> { new RatingPackage { NumberOfPackages = 1, Weight = 4.5m } });
            Shipment asked = new ShipmentLiteToShipmentConverter().ConvertShipmentLiteToShipment(lite, false);

            var account = new WebServicesAccount { AccountNumber = "123456789", Meter = "998877", UserKey = "key", UserPassword = "pw" };
            RateRequest request = new WebServicesRateRequestBuilder().CreateRateRequest(account, asked);
            Assert.Equal("5531", request.RequestedShipment.SmartPostDetail.HubId);
            Assert.Equal(SmartPostIndiciaType.PARCEL_SELECT, request.RequestedShipment.SmartPostDetail.Indicia);
        }
    }
}

using System;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Rating.WebServices;
using PriraVik.Rating.WebServices.WebRate;
using Unity;
using Xunit;

namespace PriraVik.Tests.Rating021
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
            var engine = new RateFromShippingTests.Engine();
            engine.Replies.Add(RateFromShippingTests.Reply(ServiceType.SmartPostParcelSelect, 9.5m, 11m, new DateTime(2024, 5, 6)));
            var c = new UnityContainer();
            var screen = RatingScreenTests.Screen(c, engine);
            c.Resolve<ICurrentSender>().CurrentSender.SmartPostHubID = "5531";
            var us = new Country { Code = "US", Name = "United States" };
            screen.ScreenInformation.SelectedSenderCountry = us;
            screen.ScreenInformation.SelectedRecipientCountry = us;
            screen.ScreenInformation.RecipientZip = "10001";
            screen.ScreenInformation.SelectedServiceType = ServiceType.AllServices;
            screen.Packages[0].NumberOfPackages = 1;
            screen.Packages[0].Weight = 4.5m;

            screen.QuoteCommandExecute(null).Wait();

            var account = new WebServicesAccount { AccountNumber = "123456789", Meter = "998877", UserKey = "key", UserPassword = "pw" };
            RateRequest request = new WebServicesRateRequestBuilder().CreateRateRequest(account, engine.Asked);
            Assert.Equal("5531", request.RequestedShipment.SmartPostDetail.HubId);
            Assert.Equal(SmartPostIndiciaType.PARCEL_SELECT, request.RequestedShipment.SmartPostDetail.Indicia);
        }
    }
}

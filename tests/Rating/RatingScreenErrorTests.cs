using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Desktop.Rating.Models;
using PriraVik.Rating.BusinessObjects.Enums;
using Unity;
using Xunit;
using IDispatcher = PriraVik.Desktop.Rating.Utilities.IDispatcher;
using Message = PriraVik.Client.Infrastructure.Message;
using ShippingMessage = PriraVik.BusinessObjects.Shipping.Message;

namespace PriraVik.Tests.Rating
{
    /// <summary>
    /// What the Rates screen tells the user when a step of its work fails.
    /// </summary>
    public class RatingScreenErrorTests
    {
        /// <summary>A rate engine that cannot be reached: each rate call throws.</summary>
        private sealed class Unreachable : IRate
        {
            public List<ShipmentReply> RateAll(Shipment s) { throw new TimeoutException("The rate server did not answer."); }
            public ShipmentReply Rate(Shipment s) { throw new TimeoutException("The rate server did not answer."); }
        }

        private static List<Message> Shown(IUnityContainer c)
        {
            var shown = new List<Message>();
            c.Resolve<IEventAggregator>().GetEvent<DisplayMessageEvent>().Subscribe(m => { lock (shown) shown.Add(m); }, true);
            return shown;
        }

        [Fact]
        public void ACountryChangeTheScreenCannotHandleIsReported()
        {
            var c = new UnityContainer();
            var screen = RatingScreenTests.Screen(c, new RateFromShippingTests.Engine());
            List<Message> shown = Shown(c);

            // The country list can leave no country picked.
            c.Resolve<IDispatcher>().Invoke(() => screen.ScreenInformation.SelectedRecipientCountry = null);

            // The service reset that the change starts reports its own failure; the change's
            // failure is reported as well.
            Assert.Equal(2, shown.Count);
        }

        /// <summary>
        /// A transit-time quote whose rate comes back as an error, or whose rate call throws,
        /// shows why; the popup still opens at the end of the transit-time steps.
        /// </summary>
        [Fact]
        public void ATransitTimeQuoteThatFailsShowsWhy()
        {
            var engine = new RateFromShippingTests.Engine();
            var failed = new ShipmentReply { Error = true };
            failed.Messages.Add(new ShippingMessage { Code = "521", Text = "Destination postal code is not served." });
            engine.Replies.Add(failed);

            Assert.Contains("Destination postal code is not served.", TransitTimeQuote(engine, null));
            Assert.Contains("The rate server did not answer.", TransitTimeQuote(engine, new Unreachable()));
        }

        private static string TransitTimeQuote(RateFromShippingTests.Engine engine, IRate rateCall)
        {
            var c = new UnityContainer();
            var screen = RatingScreenTests.Screen(c, engine);
            if (rateCall != null) c.RegisterInstance<ITransactionStore>(new RateFromShippingTests.Store(rateCall));
            List<Message> shown = Shown(c);
            var opened = new ManualResetEventSlim();
            c.Resolve<IEventAggregator>().GetEvent<OpenPopupWindow>().Subscribe(vm => opened.Set(), true);
            c.Resolve<IDispatcher>().Invoke(() =>
            {
                screen.ScreenInformation.SelectedRatingType = RatingType.Time_In_Transit;
                var us = new Country { Code = "US", Name = "United States" };
                screen.ScreenInformation.SelectedSenderCountry = us;
                screen.ScreenInformation.SelectedRecipientCountry = us;
                screen.ScreenInformation.RecipientZip = "10001";
                screen.Packages[0].NumberOfPackages = 1;
                screen.Packages[0].Weight = 4.5m;
            });

            screen.QuoteCommandExecute(null).Wait();

            Assert.True(opened.Wait(TimeSpan.FromSeconds(30)), "no popup");
            lock (shown) return string.Join("|", shown.Select(m => m.MessageContents));
        }
    }
}

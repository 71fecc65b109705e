using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Rating.AsyncOperations;
using PriraVik.Rating.BusinessObjects.Models;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;
using IDispatcher = PriraVik.Desktop.Rating.Utilities.IDispatcher;

namespace PriraVik.Tests.Rating
{
    public class RatesScreenLoadTests
    {
        /// <summary>
        /// A UI thread as WPF's dispatcher has it: work begun on it runs when the thread next
        /// turns to its queue, not at once.
        /// </summary>
        private sealed class QueuedUiThread : IDispatcher
        {
            private readonly ConcurrentQueue<Action> _Queue = new ConcurrentQueue<Action>();
            public void Invoke(Action action) { action(); }
            public void BeginInvoke(Action action) { _Queue.Enqueue(action); }
            public void RunQueued()
            {
                Action action;
                while (_Queue.TryDequeue(out action)) action();
            }
        }

        /// <summary>
        /// The rates screen waits for the sender list and then takes the loaded senders, so the
        /// sender picker shows them.
        /// </summary>
        [Fact]
        public void TheSenderListLoadEndsWithTheSendersLoaded()
        {
            var c = new UnityContainer();
            var ui = new QueuedUiThread();
            c.RegisterInstance<IDispatcher>(ui);
            c.RegisterInstance(Stand<ISenderProvider>.Of(m => m.MethodName == "Get" && m.ArgCount == 3 ? new List<Sender> { new Sender { AccountNumber = "123456789" } } : null));
            var load = new LoadSenderListAsyncOperation(c);

            Task loading = load.LoadSenderList();
            // The UI thread turns to its queue once it is free, as it is while the screen awaits.
            if (!loading.Wait(TimeSpan.FromSeconds(1)))
            {
                ui.RunQueued();
                Assert.True(loading.Wait(TimeSpan.FromSeconds(30)));
            }

            Assert.Equal("123456789", Assert.Single(load.SenderAccountList).AccountNumber);
        }

        /// <summary>
        /// A rate loaded through Link with two packages fills two package rows, and the quote
        /// sends both.
        /// </summary>
        [Fact]
        public void ALoadedRateWithTwoPackagesQuotesBoth()
        {
            var engine = new RateFromShippingTests.Engine();
            engine.Replies.Add(RateFromShippingTests.Reply(ServiceType.PriorityOvernight, 41.5m, 52m, new DateTime(2024, 5, 3)));
            var c = new UnityContainer();
            c.RegisterType<IIntegrationInteractionService, IntegationInteractionService>();
            var screen = RatingScreenTests.Screen(c, engine);
            var events = c.Resolve<IEventAggregator>();
            var us = new Country { Code = "US", Name = "United States" };
            screen.ScreenInformation.SelectedSenderCountry = us;
            screen.ScreenInformation.SelectedRecipientCountry = us;
            var rate = new ShipmentLite { ServiceType = ServiceType.PriorityOvernight, PackageType = PackageTypes.YourPackaging };
            rate.Recipient.Zip = "10001";
            rate.Recipient.City = "New York";
            rate.Recipient.State = "NY";
            rate.Packages.Add(new PackageLite { NumberOfPackages = 3, Weight = 7 });
            rate.Packages.Add(new PackageLite { NumberOfPackages = 1, Weight = 2 });

            events.GetEvent<IntegrationWizardObjectLoadedEvent>().Publish(new IntegrationWizardObjectLoadedEventPayload { IntegrationGUID = "RatingCreate-46D4-BB38-415EFC6D4828", MappedItems = new List<object> { rate } });
            screen.QuoteCommandExecute(null).Wait();

            Assert.Equal(2, engine.Asked.Packages.Count);
            Assert.Equal(new[] { 3, 1 }, new[] { engine.Asked.Packages[0].NumberOfPackages, engine.Asked.Packages[1].NumberOfPackages });
            Assert.Equal(new[] { 7.0, 2.0 }, new[] { engine.Asked.Packages[0].Weight, engine.Asked.Packages[1].Weight });
        }
    }
}

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Desktop.Rating.AsyncOperations;
using PriraVik.Desktop.Rating.Models;
using PriraVik.Desktop.Rating.Services;
using PriraVik.Desktop.Rating.ViewModels;
using PriraVik.Desktop.Rating.Views;
using PriraVik.Rating.BusinessObjects.Models;
using PriraVik.Tests.Rating021;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;
using IDispatcher = PriraVik.Desktop.Rating.Utilities.IDispatcher;

namespace PriraVik.Tests.Mends93Rating
{
    public class RatingMendTests
    {
        private sealed class PopupView : IRateAllPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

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
            var events = new EventAggregator();
            c.RegisterInstance<IEventAggregator>(events);
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            c.RegisterType<IUserSecurityPermissions, UserSecurityPermissions>();
            c.RegisterInstance<ITransactionStore>(new RateFromShippingTests.Store(engine));
            c.RegisterType<IDispatcher, RateFromShippingTests.NoUiThread>();
            c.RegisterType<IRateAllPopupView, PopupView>();
            c.RegisterInstance<ISettingsContext>(new SettingsContext());
            c.RegisterInstance<IUser>(new User());
            c.RegisterType<ISettingsCollection, FSQSettings>(SettingsName.Name);
            var sender = new CurrentSenderService();
            sender.SetSender(new Sender { AccountNumber = "123456789", Country = "US", PostalCode = "38017", City = "Collierville", State = "TN" });
            c.RegisterInstance<ICurrentSender>(sender);
            var screen = new RatingViewModel(null, events, c, new EnterpriseLibraryLoggerAdapter(), new UserSecurityPermissions());
            Assert.True(SpinWait.SpinUntil(() => screen.ScreenInformation.SenderZip == "38017", TimeSpan.FromSeconds(30)));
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

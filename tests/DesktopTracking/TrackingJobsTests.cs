using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Tracking;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Desktop.Tracking.Events;
using PriraVik.Desktop.Tracking.ViewModels;
using PriraVik.Desktop.Tracking.Views;
using PriraVik.Tests.Engines;
using PriraVik.Tests.ScreenJobs;
using PriraVik.Transaction.WebServices.Tracking;
using Unity;
using Unity.Lifetime;
using Xunit;
using TrackRequest = PriraVik.BusinessObjects.Tracking.TrackRequest;
using Pelv = PriraVik.BusinessObjects.Tracking.PELVAVIO;

namespace PriraVik.Tests.DesktopTracking
{
    /// <summary>
    /// 080 Tracking with 080's track handler as its module registers it: notifications from the
    /// single tracking popup reach 128's request, and the PELVAVIO search and single tracking send
    /// what the popup and the row hold.
    /// </summary>
    public class TrackingJobsTests
    {
        private sealed class View : IShipAlertView, ITNTPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        /// <summary>The PELVAVIO track service: keeps each request and answers with no consignment.</summary>
        private sealed class Pelvavio : IPelvavioTrack
        {
            public readonly List<Pelv.TrackRequest> Asked = new List<Pelv.TrackRequest>();
            public List<Pelv.Response.TrackResponse> PelvavioTrack(Pelv.TrackRequest request, IUnityContainer container, ILogger logger, IEventAggregator eventaggregator, WSSettings wsSettings, string JobGUID = "")
            {
                lock (Asked) Asked.Add(request);
                return new List<Pelv.Response.TrackResponse>();
            }
            public void SetUserName(string userName) { }
            public void SetPassword(string password) { }
            public string SerializeObject<T>(object obj) { return ""; }
        }

        internal static HandleTrackEvent Handler(UnityContainer c, EventAggregator events, object provider)
        {
            c.RegisterInstance<IEventAggregator>(events);
            if (!c.IsRegistered<ILogger>()) c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            c.RegisterInstance<IIntegrationService>(new IntegrationService());
            c.RegisterType<ISettingsCollection, NetworkSettings>("Network");
            c.RegisterInstance(Stand<ITransactionStore>.Of(m => m.MethodName == "ResolveTransacationProvider" && ((Type)m.Args[0]).IsInstanceOfType(provider) ? provider : null));
            c.RegisterType<IShipAlertView, View>();
            c.RegisterType<ITNTPopupView, View>();
            c.RegisterType<IHandleTrackEvent, HandleTrackEvent>(new ContainerControlledLifetimeManager());
            return (HandleTrackEvent)c.Resolve<IHandleTrackEvent>();
        }

        [Fact]
        public void ANotificationWithAChosenEventForOneAddressReachesTheCarriersRequest()
        {
            var host = new EngineHost();
            host.StopAt(TransacationType.Send);
            Handler(host.Container, host.Events, new EmailNotification());
            ShipAlertViewModel popup = null;
            host.Events.GetEvent<OpenPopupWindow>().Subscribe(p => popup = (ShipAlertViewModel)p, true);
            var done = new ManualResetEventSlim();
            host.Events.GetEvent<TrackingNotificationCompleted>().Subscribe(e => done.Set(), true);

            // Notifications on the single tracking popup, then the Recipient box and its Delivery box.
            host.Events.GetEvent<TrackingNotificationDisplayRequested>().Publish(new TrackingNotificationEventArgs { Alert = new ShipAlert { TrackingNumber = "794837196281" } });
            popup.Recipient.Address = "buyer@example.test";
            popup.Recipient.DeliveryNotification = true;
            popup.Other1.Address = "quiet@example.test";
            popup.SendCommand.Execute(null);

            Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
            Assert.Equal(new[] { "buyer@example.test" }, host.Sent(TransacationType.Send, "EmailAddress"));
            Assert.Equal(new[] { "ON_DELIVERY" }, host.Sent(TransacationType.Send, "Events"));
        }

        private sealed class Freight : ITrackShipment, ITrackSingleView, IFreightDocumentsPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
            public List<TrackReply> Track(TrackRequest r, IUnityContainer container, ILogger logger, IEventAggregator eventaggregator, WSSettings wsSettings, string JobGUID = "")
            {
                var reply = new TrackReply { TrackingNumber = r.Identifier, CarrrierCode = "FXFR" };
                reply.SignatureProofOfDelivery.Available = true;
                return new List<TrackReply> { reply };
            }
        }

        [Fact]
        public void FreightDocumentsFromTheTrackingResultsPopupGoToTheProfilesSPODFolder()
        {
            var c = new UnityContainer();
            var events = new EventAggregator();
            Handler(c, events, new Freight());
            c.RegisterType<IUserSecurityPermissions, UserSecurityPermissions>();
            c.RegisterType<ITrackingSingleViewModel, TrackingSingleViewModel>();
            c.RegisterType<ITrackSingleView, Freight>();
            c.RegisterType<IFreightDocumentsPopupView, Freight>();
            TrackingSingleViewModel shown = null;
            var opened = new ManualResetEventSlim();
            c.RegisterInstance(Stand<IApplicationCommands>.Of(m =>
            {
                if (m.MethodName == "OpenPopupView" && m.ArgCount == 2) { shown = m.Args[1] as TrackingSingleViewModel; opened.Set(); }
                return null;
            }));
            FreightDocumentsPopupViewModel freight = null;
            events.GetEvent<OpenPopupWindow>().Subscribe(p => freight = p as FreightDocumentsPopupViewModel, true);

            // The Tracking screen announces the profile's SPOD folder; Track, then SPOD on the results popup.
            events.GetEvent<ProfileChangedEvent>().Publish(new ProfileChangedEventPayload { SPODDownloadPath = @"D:\Proofs\" });
            events.GetEvent<TrackPackageRequested>().Publish(new TrackShipmentEventArgs { TrackingNumber = "794600000003" });
            Assert.True(opened.Wait(TimeSpan.FromSeconds(30)));
            shown.SPODCommand.Execute(null);

            Assert.Equal(@"D:\Proofs\", freight.FreightDocumentPath);
        }

        private static TrackingViewModel Screen(UnityContainer c, EventAggregator events)
        {
            c.RegisterType<IUserSecurityPermissions, UserSecurityPermissions>();
            c.RegisterInstance<ISettingsContext>(new SettingsContext());
            c.RegisterInstance<IUser>(new User());
            c.RegisterInstance<ICurrentSender>(new CurrentSenderService());
            c.RegisterInstance(Stand<ILocationProvider>.Of(m => m.MethodName == "Country_Get" ? new List<Country> { new Country { Code = "US", Name = "United States" }, new Country { Code = "SE", Name = "Sweden" } } : null));
            var screen = new TrackingViewModel(null, events, c, new EnterpriseLibraryLoggerAdapter(), new UserSecurityPermissions());
            screen.SelectedReference = TrackingTypes.PELVAVIO;
            // The account's own tracking login from the PELVAVIO settings.
            screen.TrackUserFromSettings = "tracker";
            screen.TrackPasswordFromSettings = "secret";
            return screen;
        }

        /// <summary>Search on the Tracking screen opens the PELVAVIO popup with the screen's settings; Submit there.</summary>
        private static void Search(TrackingViewModel screen, EventAggregator events, string numbers, Action<PELVAVIOPopupViewModel> choose = null)
        {
            PELVAVIOPopupViewModel popup = null;
            var done = new ManualResetEventSlim();
            Action<PopupViewModelBase> opened = p => popup = (PELVAVIOPopupViewModel)p;
            Action<StatusCancel> closed = e => done.Set();
            events.GetEvent<OpenPopupWindow>().Subscribe(opened, true);
            events.GetEvent<StatusDialogCanceled>().Subscribe(closed, true);
            var said = new List<string>();
            events.GetEvent<DisplayMessageEvent>().Subscribe(m => said.Add(m.Title + ": " + m.MessageContents), true);
            screen.TrackingNumbers = numbers;
            screen.SearchCommand.Execute(null);
            choose?.Invoke(popup);
            popup.SubmitCommand.Execute(null);
            Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
            Assert.Empty(said);
            events.GetEvent<OpenPopupWindow>().Unsubscribe(opened);
            events.GetEvent<StatusDialogCanceled>().Unsubscribe(closed);
        }

        [Fact]
        public void ThePopupsDefaultSearchSendsTheTypedConsignmentWithItsMarketAndDetailLevel()
        {
            var c = new UnityContainer();
            var events = new EventAggregator();
            var service = new Pelvavio();
            Handler(c, events, service);

            Search(Screen(c, events), events, "GE123456789SE");

            Pelv.TrackRequest sent = service.Asked.Single();
            Assert.Equal(new[] { "GE123456789SE" }, sent.SearchCriteria.ConsignmentNumbers);
            Assert.Equal("D", sent.SearchCriteria.MarketType);
            Assert.NotNull(sent.LevelOfDetail.Complete);
            Assert.Equal("URL", sent.LevelOfDetail.POD.Format);
            Assert.Null(sent.LevelOfDetail.Summary);
        }

        [Fact]
        public void SingleTrackingOfAPelvavioRowSendsThatRowsConsignment()
        {
            var c = new UnityContainer();
            var events = new EventAggregator();
            HandleTrackEvent handler = Handler(c, events, new Pelvavio());
            TrackingViewModel screen = Screen(c, events);
            Search(screen, events, "REF-1", popup => popup.SelectedPELVAVIOTrackingType = Pelv.PELVAVIOTrackingType.ReferenceNo);

            var done = new ManualResetEventSlim();
            events.GetEvent<StatusDialogCanceled>().Subscribe(e => done.Set(), true);
            screen.TrackCommand.Execute("GE000000002SE");

            // The product's own tracking login is hidden in this build, so the call itself fails
            // here; the request it goes out with is the handler's.
            Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
            Assert.Equal(new[] { "GE000000002SE" }, handler.RequestedSearch.SearchCriteria.ConsignmentNumbers);
            Assert.Empty(handler.RequestedSearch.SearchCriteria.CustomerReferences);
        }
    }
}

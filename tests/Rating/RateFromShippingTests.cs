using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Desktop.Rating.Models;
using PriraVik.Desktop.Rating.Utilities;
using PriraVik.Desktop.Rating.ViewModels;
using PriraVik.Desktop.Rating.Views;
using Unity;
using Unity.Lifetime;
using Xunit;
using Message = PriraVik.Client.Infrastructure.Message;
using Sender = PriraVik.BusinessObjects.Sender;
using ShippingMessage = PriraVik.BusinessObjects.Shipping.Message;
using IDispatcher = PriraVik.Desktop.Rating.Utilities.IDispatcher;

namespace PriraVik.Tests.Rating
{
    /// <summary>
    /// The shipping screen asks the rating module for rates (RateRequestFromShippingEvent); 021's
    /// handler rates the shipment through the rate engine the transaction store gives and opens the
    /// rate-all popup, whose rows are the screen's rate lines.
    /// </summary>
    public class RateFromShippingTests
    {
        internal sealed class Engine : IRate
        {
            public readonly List<ShipmentReply> Replies = new List<ShipmentReply>();
            public Shipment Asked;
            public List<ShipmentReply> RateAll(Shipment s) { Asked = s; return Replies; }
            public ShipmentReply Rate(Shipment s) { Asked = s; return Replies[0]; }
        }

        internal sealed class Store : ITransactionStore
        {
            private readonly object _provider;
            public Store(object provider) { _provider = provider; }
            public List<TransactionStoreItem> TransactionTypes { get; } = new List<TransactionStoreItem>();
            public List<TransactionStoreMapping> TransactionMappedTypes { get; } = new List<TransactionStoreMapping>();
            public List<TransactionStoreMapping> MappedTransactions { get; set; }
            public List<TransactionStoreMapping> GloablStoreMappings { get; set; }
            public object ResolveTransacationProvider(Type t) { return t.IsInstanceOfType(_provider) ? _provider : null; }
            public object ResolveTransacationProvider(Type t, Sender s) { return ResolveTransacationProvider(t); }
        }

        /// <summary>
        /// No WPF application runs in the tests: its dispatcher runs the work at once, one piece at
        /// a time as on the program's UI thread.
        /// </summary>
        internal sealed class NoUiThread : IDispatcher
        {
            private static readonly object UiThread = new object();
            public void Invoke(Action action) { lock (UiThread) action(); }
            public void BeginInvoke(Action action) { lock (UiThread) action(); }
        }

        /// <summary>The popup's XAML view cannot be made under Mono.</summary>
        private sealed class PopupView : IRateAllPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        /// <summary>
        /// Reads the net charges' Visible flag as the popup's binding does: once when it is given
        /// its view model, and again each time the view model says the flag changed.
        /// </summary>
        private sealed class ChargesView : IShipmentChargesPopupView
        {
            public bool NetShown;
            private IViewModel _ViewModel;
            public IViewModel ViewModel
            {
                get { return _ViewModel; }
                set
                {
                    _ViewModel = value;
                    var vm = (ShipmentChargesPopupViewModel)value;
                    NetShown = vm.NetVisible;
                    vm.PropertyChanged += (s, e) => { if (e.PropertyName == "NetVisible") NetShown = vm.NetVisible; };
                }
            }
            public int DisplayIndex { get; set; }
        }

        /// <summary>
        /// The program's container keeps the handler for its whole life; the event holds it weakly,
        /// so a test keeps it here or a collection takes it before the request.
        /// </summary>
        private static readonly List<object> Handlers = new List<object>();

        private static IEventAggregator Program(Engine engine)
        {
            var c = new UnityContainer();
            var events = new EventAggregator();
            c.RegisterInstance<IEventAggregator>(events);
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            c.RegisterType<IUserSecurityPermissions, UserSecurityPermissions>();
            c.RegisterInstance<ITransactionStore>(new Store(engine));
            c.RegisterType<IDispatcher, NoUiThread>();
            c.RegisterType<IRateAllPopupView, PopupView>();
            c.RegisterType<IShipmentChargesPopupView, ChargesView>();
            var regions = new RegionManager();
            regions.Regions.Add(new Region { Name = RegionNames.ContentRegion });
            c.RegisterInstance<IRegionManager>(regions);
            c.RegisterType<ICoreScreenModuleService, OpenModuleService>();
            // As 021's module registers and starts it (its class is internal to the module).
            c.RegisterType(typeof(IRateFromShipping), typeof(RateAllPopupViewModel).Assembly.GetType("PriraVik.Desktop.Rating.Models.CreateRateFromShipping"), new ContainerControlledLifetimeManager());
            Handlers.Add(c.Resolve<IRateFromShipping>());
            return events;
        }

        internal static ShipmentReply Reply(ServiceType service, decimal net, decimal list, DateTime delivery)
        {
            var reply = new ShipmentReply { Service = service };
            reply.Charges.NetCharge.NetCharge = net;
            reply.Charges.ListCharge.NetCharge = list;
            reply.TransitTime.DeliveryDate = delivery;
            reply.Messages.Add(new ShippingMessage { Code = "0", Text = "Request was successfully processed." });
            return reply;
        }

        [Fact]
        public void RateAllFromShippingShowsEachRatedServiceAsARateLineByDeliveryDate()
        {
            var engine = new Engine();
            engine.Replies.Add(Reply(ServiceType.StandardOvernight, 41.5m, 52m, new DateTime(2024, 5, 3)));
            engine.Replies.Add(Reply(ServiceType.TwoDay, 18.25m, 0m, new DateTime(2024, 5, 6)));
            engine.Replies.Add(Reply(ServiceType.FirstOvernight, 97m, 110m, new DateTime(2024, 5, 2)));
            IEventAggregator events = Program(engine);
            RateAllPopupViewModel popup = null;
            var opened = new ManualResetEventSlim();
            events.GetEvent<OpenPopupWindow>().Subscribe(vm => { popup = (RateAllPopupViewModel)vm; opened.Set(); }, true);
            var shipment = new Shipment();
            shipment.Recipient.Zip = "10001";

            events.GetEvent<RateRequestFromShippingEvent>().Publish(new RateRequestFromShippingPayload { Shipment = shipment, RateAll = true });

            Assert.True(opened.Wait(TimeSpan.FromSeconds(30)));
            Assert.Same(shipment, engine.Asked);
            Assert.Equal(ServiceType.AllServices, shipment.Service);
            var lines = popup.Items.Where(i => i.Reply != null).ToList();
            Assert.Equal(new[] { "FirstOvernight", "StandardOvernight", "TwoDay" }, lines.Select(l => l.Service.ToString()));
            Assert.Equal(new[] { "97.00 USD", "41.50 USD", "18.25 USD" }, lines.Select(l => l.FormattedNet));
            Assert.Equal(new[] { "110.00 USD", "52.00 USD", "0.00" }, lines.Select(l => l.FormattedList));
            Assert.True(popup.ShipColumnVisible);
            Assert.Same(lines[1], popup.Charges);
        }

        /// <summary>
        /// A rate line's Details button opens the shipment charges popup, which shows the line's
        /// net charges with their summed-up detail.
        /// </summary>
        [Fact]
        public void DetailsOfARateLineShowItsNetCharges()
        {
            var engine = new Engine();
            engine.Replies.Add(Reply(ServiceType.StandardOvernight, 41.5m, 52m, new DateTime(2024, 5, 3)));
            IEventAggregator events = Program(engine);
            RateAllPopupViewModel popup = null;
            ShipmentChargesPopupViewModel charges = null;
            Message shown = null;
            var opened = new ManualResetEventSlim();
            events.GetEvent<DisplayMessageEvent>().Subscribe(m => shown = m, true);
            events.GetEvent<OpenPopupWindow>().Subscribe(vm =>
            {
                charges = vm as ShipmentChargesPopupViewModel ?? charges;
                popup = vm as RateAllPopupViewModel ?? popup;
                opened.Set();
            }, true);
            events.GetEvent<RateRequestFromShippingEvent>().Publish(new RateRequestFromShippingPayload { Shipment = new Shipment(), RateAll = true });
            Assert.True(opened.Wait(TimeSpan.FromSeconds(30)));

            popup.RateCommand.Execute(popup.Items.Single(i => i.Reply != null));

            Assert.True(charges != null, shown?.MessageContents);
            Assert.True(((ChargesView)charges.View).NetShown);
            Assert.Equal("41.50", charges.DetailChargesNet.NetCharge);
        }

        [Fact]
        public void WhenEveryReplyFailsTheErrorsAreShownAndTheShippingServiceReset()
        {
            var engine = new Engine();
            var failed = new ShipmentReply { Error = true };
            failed.Messages.Add(new ShippingMessage { Code = "819", Text = "left out" });
            failed.Messages.Add(new ShippingMessage { Code = "701", Text = "Not eligible." });
            failed.Messages.Add(new ShippingMessage { Code = "5", Text = "Invalid postal code." });
            engine.Replies.Add(failed);
            IEventAggregator events = Program(engine);
            Message shown = null;
            ChangeServicePayload reset = null;
            bool opened = false;
            var done = new ManualResetEventSlim();
            events.GetEvent<DisplayMessageEvent>().Subscribe(m => shown = m, true);
            events.GetEvent<ChangeServiceEvent>().Subscribe(p => { reset = p; done.Set(); }, true);
            events.GetEvent<OpenPopupWindow>().Subscribe(vm => opened = true, true);
            var shipment = new Shipment();
            shipment.SmartPost.ServiceType = SmartPostServiceTypes.SmartPostMedia;

            events.GetEvent<RateRequestFromShippingEvent>().Publish(new RateRequestFromShippingPayload { Shipment = shipment, RateAll = false });

            Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
            Assert.Equal(ServiceType.SmartPostMedia, engine.Asked.Service);
            Assert.Equal("Rate Error", shown.Title);
            Assert.EndsWith(Environment.NewLine + Environment.NewLine + "One Rate Error: Not eligible." + Environment.NewLine + "Invalid postal code." + Environment.NewLine, shown.MessageContents);
            Assert.Equal(ServiceType.NONE, reset.ServiceType);
            Assert.Equal(shown.MessageContents, reset.ErrorMessage);
            Assert.False(opened);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.DataProviders;
using PriraVik.BusinessObjects.Shipping.Enums;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Desktop.Shipping;
using PriraVik.Desktop.Shipping.ViewModels;
using PriraVik.Shipping.Integration;
using Unity;
using Xunit;

namespace PriraVik.Tests.DesktopShipping
{
    /// <summary>
    /// The shipping screen's hold file and history commands, in an application domain of their
    /// own for the reason ShippingViewModelTests gives.
    /// </summary>
    public class ShippingHoldHistoryTests
    {
        private sealed class Engine : IShippingEngine
        {
            public readonly List<Shipment> Shipped = new List<Shipment>();
            public WSSettings WebServiceSettings { get; set; }
            public IUnityContainer Container { get { return null; } }
            public ILogger Logger { get { return null; } }
            public IEventAggregator EventAggregator { get { return null; } }
            public bool IPDSupported { get { return false; } }
            public bool InternationalSupported { get { return true; } }
            public bool SmartPostSupported { get { return false; } }
            public bool OpenShippingSupported { get { return false; } }
            public bool PreassignedTrackingNumbersSupported { get { return false; } }
            public bool CloseAllMetersSupported { get { return false; } }
            public List<ServiceType> AllowedServices(string o, string d, bool r) { throw new NotSupportedException(); }
            public bool ResolveNetworkPaths() { return true; }
            public List<PackageTypes> AllowedPackageTypes(ServiceType service) { throw new NotSupportedException(); }
            public List<SpecialServiceTypes> AllowedSpecialServices(ServiceType s, string o, string d) { throw new NotSupportedException(); }
            public TrackingNumberReply PreassignTrackingNumber(TrackingNumberRequest a) { throw new NotSupportedException(); }
            public CloseReply Close(CloseRequest request) { throw new NotSupportedException(); }
            public ShipmentReply ConfirmShipment(ConfirmShipment confirmData) { throw new NotSupportedException(); }
            public DeleteReply DeleteShipment(DeleteShipment shipment) { throw new NotSupportedException(); }
            public ShipmentReply AddPackage(Shipment s, string id, int n, string m) { throw new NotSupportedException(); }
            public IPDReply CreateIPDShipment(IPD ipd) { throw new NotSupportedException(); }
            public IPDReply ConfirmIPDShipment(IPD ipd) { throw new NotSupportedException(); }
            public IPDReply DeleteIPDShipment(IPD ipd) { throw new NotSupportedException(); }
            public LabelReprintReply LabelReprint(LabelReprint labelReprint) { throw new NotSupportedException(); }
            public ChildMeterRegistrationReply CreateChildMeter(ChildMeterRegistration createChild) { throw new NotSupportedException(); }
            public ShipmentReply CreateShipment(Shipment s, ShipmentReply currentShipment = null) { Shipped.Add(s); return new ShipmentReply(); }
        }

        private sealed class Store : ITransactionStore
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

        private sealed class HoldFile : IHoldFileProvider
        {
            public readonly List<int> Deleted = new List<int>();
            public DatabaseStatus Insert(Shipment shipment, int? user, int? group) { throw new NotSupportedException(); }
            public void Delete(int? User, int? Group, bool Global) { throw new NotSupportedException(); }
            public void Delete(int id) { Deleted.Add(id); }
            public List<HoldFileShipment> Get(int? User, List<int> Groups, bool returnGlobals) { return new List<HoldFileShipment>(); }
            public HoldFileShipment Get(int id) { throw new NotSupportedException(); }
            public List<HoldFileShipment> Get(List<ShipmentSearchCriteria> criteria, int? User, List<int> Groups, bool returnGlobals) { throw new NotSupportedException(); }
            public DatabaseStatus UpdateStatus(int id, HoldFileStatus statusHoldItem, string comment) { throw new NotSupportedException(); }
        }

        private static Runner _runner;

        private static void InOwnDomain(string test)
        {
            if (_runner == null)
            {
                AppDomain domain = AppDomain.CreateDomain("DesktopShippingHoldHistory", null, AppDomain.CurrentDomain.SetupInformation);
                _runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
            }
            _runner.Run(test + "_Run");
        }

        public sealed class Runner : MarshalByRefObject
        {
            public override object InitializeLifetimeService() { return null; }

            public void Run(string method)
            {
                try
                {
                    typeof(ShippingHoldHistoryTests).GetMethod(method).Invoke(null, null);
                }
                catch (System.Reflection.TargetInvocationException e)
                {
                    throw new InvalidOperationException(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
                }
            }
        }

        private static object Open(EventAggregator events, Engine engine, HoldFile hold)
        {
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(events);
            c.RegisterInstance<ITransactionStore>(new Store(engine));
            c.RegisterInstance<IHoldFileProvider>(hold);
            c.RegisterType<IProfileSettingsService, ProfileSettingsService>();
            c.RegisterType<IShippingIntegrationInteractions, ShippingIntegrationInteractions>();
            c.RegisterType<PriraVik.Client.Infrastructure.Integration.ISelectedIntegration, PriraVik.Client.Infrastructure.Integration.SelectedIntegration>();
            c.RegisterInstance<IScaleGeneralSettings>(new ScaleGeneralSettings { ScalePollTimeInSeconds = 30 });
            var vm = new ShippingViewModel(null, events, c, null, null);
            vm.CurrentSender = new Sender { Name = "Main", AccountNumber = "123456789", Country = "US" };
            return vm;
        }

        private static HoldFileShipment Held(double weight)
        {
            var s = new Shipment { Service = ServiceType.PriorityOvernight };
            s.Sender.ID = "Main";
            s.Recipient.CompanyName = "Acme";
            s.Recipient.Address1 = "1 Main St";
            s.Recipient.City = "Memphis";
            s.Recipient.Zip = "38118";
            s.Recipient.Country = "US";
            s.Packages.Add(new PriraVik.BusinessObjects.Shipping.Package { Weight = weight });
            return new HoldFileShipment { DatabaseID = 7, Shipment = s };
        }

        [Fact]
        public void HoldFileItem_ShipsAndLeavesHoldFile_OrEditsOnScreen() { InOwnDomain("HoldFileItem_ShipsAndLeavesHoldFile_OrEditsOnScreen"); }

        public static void HoldFileItem_ShipsAndLeavesHoldFile_OrEditsOnScreen_Run()
        {
            var engine = new Engine();
            var hold = new HoldFile();
            var vm = (ShippingViewModel)Open(new EventAggregator(), engine, hold);

            // A held shipment that cannot ship stays in the hold file.
            vm.ShipHoldFileItemCommand.Execute(Held(0));
            Assert.Empty(engine.Shipped);
            Assert.Empty(hold.Deleted);

            var held = Held(4.5);
            vm.ShipHoldFileItemCommand.Execute(held);
            Assert.Same(held.Shipment, Assert.Single(engine.Shipped));
            Assert.Equal(new List<int> { 7 }, hold.Deleted);

            // Edit puts the held shipment on screen: shipping the screen ships its values.
            vm.EditHoldFileItemCommand.Execute(Held(2));
            vm.ShipCommand.Execute(null);
            var shipped = engine.Shipped[1];
            Assert.Equal("Acme", shipped.Recipient.CompanyName);
            Assert.Equal("38118", shipped.Recipient.Zip);
            Assert.Equal(ServiceType.PriorityOvernight, shipped.Service);
            Assert.Equal(2, shipped.Packages.Single().Weight);
        }

        [Fact]
        public void HistoryRow_TracksPackageOrWholeMultiPieceShipment() { InOwnDomain("HistoryRow_TracksPackageOrWholeMultiPieceShipment"); }

        public static void HistoryRow_TracksPackageOrWholeMultiPieceShipment_Run()
        {
            var events = new EventAggregator();
            var vm = (ShippingViewModel)Open(events, new Engine(), new HoldFile());
            var asked = new List<TrackShipmentEventArgs>();
            events.GetEvent<TrackPackageRequested>().Subscribe(asked.Add);
            var row = new ShipmentWriteBackInformation { TrackingNumber = "794600000022", MasterTrackingNumber = "794600000011", AccountNumber = "123456789" };

            vm.TrackHistoryItemCommand.Execute(row);
            vm.TrackHistoryLANNEVELCommand.Execute(row);

            Assert.Equal(new[] { "794600000022", "794600000011" }, asked.Select(k => k.TrackingNumber));
            Assert.Equal(new[] { false, true }, asked.Select(k => k.LANNEVELTracking));
            Assert.Equal("123456789", asked[0].AccountNumber);
        }
    }
}

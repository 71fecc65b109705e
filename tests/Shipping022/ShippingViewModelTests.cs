using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Desktop.Shipping;
using PriraVik.Desktop.Shipping.Events;
using PriraVik.Desktop.Shipping.ViewModels;
using PriraVik.Shipping.Integration;
using Unity;
using Xunit;
using COD = PriraVik.BusinessObjects.Shipping.COD;

namespace PriraVik.Tests.Shipping022
{
    /// <summary>
    /// The shipping screen's view model as the module registers it, driven through the events the
    /// program publishes, with a recording shipping engine in the transaction store.
    /// </summary>
    public class ShippingViewModelTests
    {
        private sealed class Engine : IShippingEngine
        {
            public readonly List<Shipment> Shipped = new List<Shipment>();
            public readonly List<DeleteShipment> Deleted = new List<DeleteShipment>();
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
            public DeleteReply DeleteShipment(DeleteShipment shipment) { Deleted.Add(shipment); return new DeleteReply(); }
            public readonly List<string> AddedTo = new List<string>();
            public ShipmentReply AddPackage(Shipment s, string id, int n, string m) { AddedTo.Add(m); return new ShipmentReply(); }
            public IPDReply CreateIPDShipment(IPD ipd) { throw new NotSupportedException(); }
            public IPDReply ConfirmIPDShipment(IPD ipd) { throw new NotSupportedException(); }
            public IPDReply DeleteIPDShipment(IPD ipd) { throw new NotSupportedException(); }
            public LabelReprintReply LabelReprint(LabelReprint labelReprint) { throw new NotSupportedException(); }
            public ChildMeterRegistrationReply CreateChildMeter(ChildMeterRegistration createChild) { throw new NotSupportedException(); }
            public ShipmentReply CreateShipment(Shipment s, ShipmentReply currentShipment = null)
            {
                Shipped.Add(s);
                var r = new ShipmentReply();
                r.MasterTrackingNumber.Number = "M" + Shipped.Count;
                return r;
            }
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

        /// <summary>
        /// Runs a scenario in an application domain of its own: the shipping screen's assembly,
        /// once loaded, makes the link script generator (117) name the shipping namespaces, which
        /// the script test compiles against only the assemblies loaded in its domain.
        /// </summary>
        private static void InOwnDomain(string test)
        {
            if (_runner == null)
            {
                // The domain stays until the run ends: unloading it under Mono stops the test host.
                AppDomain domain = AppDomain.CreateDomain("Shipping022", null, AppDomain.CurrentDomain.SetupInformation);
                _runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
            }
            _runner.Run(test + "_Run");
        }

        private static Runner _runner;

        public sealed class Runner : MarshalByRefObject
        {
            public override object InitializeLifetimeService() { return null; }

            public void Run(string method)
            {
                try
                {
                    typeof(ShippingViewModelTests).GetMethod(method).Invoke(null, null);
                }
                catch (System.Reflection.TargetInvocationException e)
                {
                    throw new InvalidOperationException(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
                }
            }
        }

        // The view model is kept as object so that loading this class (as test discovery does)
        // does not load the shipping screen's assembly.
        private sealed class Screen
        {
            public EventAggregator Events = new EventAggregator();
            public Engine Engine = new Engine();
            public object Model;
            public ShippingViewModel ViewModel { get { return (ShippingViewModel)Model; } }
        }

        private static Screen Open()
        {
            var s = new Screen();
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(s.Events);
            c.RegisterInstance<ITransactionStore>(new Store(s.Engine));
            c.RegisterType<IProfileSettingsService, ProfileSettingsService>();
            c.RegisterType<IShippingIntegrationInteractions, ShippingIntegrationInteractions>();
            c.RegisterInstance<IScaleGeneralSettings>(new ScaleGeneralSettings { ScalePollTimeInSeconds = 30 });
            s.Model = new ShippingViewModel(null, s.Events, c, null, null);
            s.ViewModel.CurrentSender = new Sender { Name = "Main", AccountNumber = "123456789", Country = "US" };
            s.ViewModel.IsSelected = true;
            return s;
        }

        private static void Recipient(Screen s)
        {
            var item = new AddressBookItem { ID = "ACME" };
            item.Address.Company = "Acme";
            item.Address.Address1 = "1 Main St";
            item.Address.City = "Memphis";
            item.Address.State = "TN";
            item.Address.PostalCode = "38118";
            item.Address.Country = "US";
            s.Events.GetEvent<SendAddressToShipEvent>().Publish(item);
            s.Events.GetEvent<ChangeServiceEvent>().Publish(new ChangeServicePayload { ServiceType = ServiceType.PriorityOvernight });
        }

        private static void ShipKey(Screen s)
        {
            s.Events.GetEvent<FunctionKeyDownEvent>().Publish(new FunctionKeyPayload { Key = Key.F12 });
        }

        [Fact]
        public void ShipKey_BuildsShipmentFromScreenAndShipsThroughEngine() { InOwnDomain("ShipKey_BuildsShipmentFromScreenAndShipsThroughEngine"); }

        public static void ShipKey_BuildsShipmentFromScreenAndShipsThroughEngine_Run()
        {
            var s = Open();
            Recipient(s);
            s.ViewModel.Weight = 4.5;
            var cod = new COD();
            s.Events.GetEvent<UpdateCODEvent>().Publish(cod);

            ShipKey(s);

            var shipped = Assert.Single(s.Engine.Shipped);
            Assert.Equal("Acme", shipped.Recipient.CompanyName);
            Assert.Equal("Memphis", shipped.Recipient.City);
            Assert.Equal("38118", shipped.Recipient.Zip);
            Assert.Equal(ServiceType.PriorityOvernight, shipped.Service);
            Assert.Equal(4.5, shipped.Packages.Single().Weight);
            Assert.Equal("Main", shipped.Sender.ID);
            Assert.Same(cod, shipped.SpecialService.COD);
        }

        [Fact]
        public void ShipKey_WithoutWeightOrService_DoesNotReachEngine() { InOwnDomain("ShipKey_WithoutWeightOrService_DoesNotReachEngine"); }

        public static void ShipKey_WithoutWeightOrService_DoesNotReachEngine_Run()
        {
            var s = Open();
            Recipient(s);
            ShipKey(s);
            Assert.Empty(s.Engine.Shipped);
            Assert.Contains("weight", s.ViewModel.ShipmentStatusMessage);

            s.ViewModel.Weight = 2;
            s.Events.GetEvent<ChangeServiceEvent>().Publish(new ChangeServicePayload { ServiceType = ServiceType.NONE });
            ShipKey(s);
            Assert.Empty(s.Engine.Shipped);
            Assert.Contains("service", s.ViewModel.ShipmentStatusMessage);

            // Another function key, or the screen not in front, ships nothing either.
            s.Events.GetEvent<ChangeServiceEvent>().Publish(new ChangeServicePayload { ServiceType = ServiceType.PriorityOvernight });
            s.Events.GetEvent<FunctionKeyDownEvent>().Publish(new FunctionKeyPayload { Key = Key.F11 });
            s.ViewModel.IsSelected = false;
            ShipKey(s);
            Assert.Empty(s.Engine.Shipped);
        }

        [Fact]
        public void MultiPieceForm_ShipsTogetherOrAsYouGo() { InOwnDomain("MultiPieceForm_ShipsTogetherOrAsYouGo"); }

        public static void MultiPieceForm_ShipsTogetherOrAsYouGo_Run()
        {
            var s = Open();
            Recipient(s);
            var together = new LANNEVELFormEventArgs { Ship = true };
            together.Packages.Add(new PriraVik.Desktop.Shipping.Models.LANNEVELPackage { Weight = 3 });
            together.Packages.Add(new PriraVik.Desktop.Shipping.Models.LANNEVELPackage { Weight = 7 });
            s.Events.GetEvent<ProcessLANNEVELEvent>().Publish(together);
            Assert.Equal(new List<double> { 3, 7 }, Assert.Single(s.Engine.Shipped).Packages.Select(k => k.Weight).ToList());

            // Print as you go: the first package opens a shipment, the next is added to it.
            s.Events.GetEvent<ProcessLANNEVELEvent>().Publish(new LANNEVELFormEventArgs { ShipmentComplete = true });
            Recipient(s);
            for (int i = 0; i < 2; i++)
            {
                var one = new LANNEVELFormEventArgs { AddPackage = true, PrintAsYouGo = true };
                one.Packages.Add(new PriraVik.Desktop.Shipping.Models.LANNEVELPackage { Weight = 5 });
                s.Events.GetEvent<ProcessLANNEVELEvent>().Publish(one);
            }
            Assert.Equal(2, s.Engine.Shipped.Count);
            Assert.Equal(new List<string> { "M2" }, s.Engine.AddedTo);
        }

        [Fact]
        public void Handlers_TrackingNumbersPickupReplyAndDelete() { InOwnDomain("Handlers_TrackingNumbersPickupReplyAndDelete"); }

        public static void Handlers_TrackingNumbersPickupReplyAndDelete_Run()
        {
            var s = Open();
            var reply = new ShipmentReply();
            reply.TrackingNumber.Add(new TrackingNumbers { Number = "794600000011" });
            s.Events.GetEvent<AfterShipmentEventEvent>().Publish(new AfterShipmentEventPayload { Reply = reply, Shipment = new Shipment() });
            Assert.Equal("794600000011", s.ViewModel.DisplayedTrackingNumber);

            s.Events.GetEvent<CreateLTLPickupReplyEvent>().Publish(new CreateLTLPickupReplyPayload { Status = false, Message = "No pickup today" });
            Assert.Equal("Red", s.ViewModel.PickupStatusMessageColor);
            Assert.False(s.ViewModel.LTLPickup.Created);

            s.Events.GetEvent<DeleteShipmentOrPackageEvent>().Publish(new List<DeleteShipmentOrPackagePayload>
            {
                new DeleteShipmentOrPackagePayload { DeleteMethod = DeleteShipmentOrPackagePayload.DeleteType.Shipment, MasterTrackingNumber = "794600000011", TrackingNumber = "794600000011" },
                new DeleteShipmentOrPackagePayload { DeleteMethod = DeleteShipmentOrPackagePayload.DeleteType.Package, TrackingNumber = "794600000022" },
            });
            Assert.Equal(new List<DeleteType> { DeleteType.ShipmentUnconfirmed, DeleteType.PieceUnconfirmed }, s.Engine.Deleted.Select(k => k.DeleteMethod).ToList());
            Assert.Equal("794600000022", s.Engine.Deleted[1].TrackingNumber);
        }
    }
}

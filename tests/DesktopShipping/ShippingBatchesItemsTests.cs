using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.DataProviders;
using PriraVik.BusinessObjects.Shipping.Enums;
using PriraVik.Client.Infrastructure.Adapters.Logging;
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
    /// The shipping screen's hold file "Ship All" and LTL line item commands, in a domain of their
    /// own for the reason ShippingViewModelTests gives.
    /// </summary>
    public class ShippingBatchesItemsTests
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
            public ShipmentReply CreateShipment(Shipment s, ShipmentReply currentShipment = null)
            {
                Shipped.Add(s);
                var r = new ShipmentReply();
                if (s.Recipient.City == "Nowhere")
                {
                    r.Error = true;
                    r.Messages.Add(new Message { Text = "Bad city" });
                }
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

        private sealed class HoldFile : IHoldFileProvider
        {
            public readonly List<HoldFileShipment> Items = new List<HoldFileShipment>();
            public DatabaseStatus Insert(Shipment shipment, int? user, int? group) { throw new NotSupportedException(); }
            public void Delete(int? User, int? Group, bool Global) { throw new NotSupportedException(); }
            public void Delete(int id) { Items.RemoveAll(k => k.DatabaseID == id); }
            public List<HoldFileShipment> Get(int? User, List<int> Groups, bool returnGlobals) { return Items.ToList(); }
            public HoldFileShipment Get(int id) { throw new NotSupportedException(); }
            public List<HoldFileShipment> Get(List<ShipmentSearchCriteria> criteria, int? User, List<int> Groups, bool returnGlobals) { throw new NotSupportedException(); }
            public DatabaseStatus UpdateStatus(int id, HoldFileStatus status, string comment)
            {
                var h = Items.Single(k => k.DatabaseID == id);
                h.HoldItemStatus = status;
                h.Comment = comment;
                return null;
            }
        }

        private static Runner _runner;

        private static void InOwnDomain(string test)
        {
            if (_runner == null)
            {
                AppDomain domain = AppDomain.CreateDomain("DesktopShippingBatches", null, AppDomain.CurrentDomain.SetupInformation);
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
                    typeof(ShippingBatchesItemsTests).GetMethod(method).Invoke(null, null);
                }
                catch (System.Reflection.TargetInvocationException e)
                {
                    throw new InvalidOperationException(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
                }
            }
        }

        private static ShippingViewModel Open(Engine engine, HoldFile hold)
        {
            var events = new EventAggregator();
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(events);
            c.RegisterInstance<ITransactionStore>(new Store(engine));
            c.RegisterInstance<IHoldFileProvider>(hold);
            c.RegisterType<IProfileSettingsService, ProfileSettingsService>();
            c.RegisterType<IShippingIntegrationInteractions, ShippingIntegrationInteractions>();
            c.RegisterType<PriraVik.Client.Infrastructure.Integration.ISelectedIntegration, PriraVik.Client.Infrastructure.Integration.SelectedIntegration>();
            c.RegisterInstance<IScaleGeneralSettings>(new ScaleGeneralSettings { ScalePollTimeInSeconds = 30 });
            var vm = new ShippingViewModel(null, events, c, null, null);
            vm.IsSelected = true;
            return vm;
        }

        private static HoldFileShipment Held(int id, string city, HoldFileStatus status)
        {
            var s = new Shipment { Service = ServiceType.PriorityOvernight };
            s.Sender.ID = "Main";
            s.Recipient.CompanyName = "Acme";
            s.Recipient.Address1 = "1 Main St";
            s.Recipient.City = city;
            s.Recipient.Country = "US";
            s.Packages.Add(new PriraVik.BusinessObjects.Shipping.Package { Weight = 2 });
            return new HoldFileShipment { DatabaseID = id, HoldItemStatus = status, Shipment = s };
        }

        [Fact]
        public void ShipAllFromHold_ShipsApprovedItems_RemovesShipped_MarksFailed() { InOwnDomain("ShipAllFromHold_ShipsApprovedItems_RemovesShipped_MarksFailed"); }

        public static void ShipAllFromHold_ShipsApprovedItems_RemovesShipped_MarksFailed_Run()
        {
            var engine = new Engine();
            var hold = new HoldFile();
            hold.Items.Add(Held(1, "Memphis", HoldFileStatus.Active));
            hold.Items.Add(Held(2, "Nowhere", HoldFileStatus.Approved));
            hold.Items.Add(Held(3, "Memphis", HoldFileStatus.Pending));
            var vm = Open(engine, hold);
            vm.HoldFileGridList = new ObservableCollection<HoldFileShipment>(hold.Items);

            vm.BatchFromHoldCommand.Execute(null);

            Assert.Equal(2, engine.Shipped.Count);
            Assert.Equal(new[] { 2, 3 }, hold.Items.Select(k => k.DatabaseID.Value));
            Assert.Equal(HoldFileStatus.Error, hold.Items[0].HoldItemStatus);
            Assert.Contains("Bad city", hold.Items[0].Comment);
            Assert.Equal(HoldFileStatus.Pending, hold.Items[1].HoldItemStatus);
            Assert.Equal(2, vm.HoldFileGridList.Count);
        }

        [Fact]
        public void LTLLineItems_AddEditDelete_KeepHandlingUnitTotal() { InOwnDomain("LTLLineItems_AddEditDelete_KeepHandlingUnitTotal"); }

        public static void LTLLineItems_AddEditDelete_KeepHandlingUnitTotal_Run()
        {
            var vm = Open(new Engine(), new HoldFile());
            vm.LTLLineItem.NumberOfHandlingUnits = 3;
            vm.AddLTLLineItemCommand.Execute(null);
            vm.LTLLineItem.NumberOfHandlingUnits = 4;
            vm.AddLTLLineItemCommand.Execute(null);
            Assert.Equal(7, vm.LTLTotalHandlingUnits);

            var first = vm.LTLLineItems[0];
            vm.LTLLineItemEditCommand.Execute(first);
            Assert.Same(first, vm.LTLLineItem);
            Assert.Equal(4, vm.LTLTotalHandlingUnits);

            vm.LTLLineItemDeleteCommand.Execute(vm.LTLLineItems[0]);
            Assert.Empty(vm.LTLLineItems);
            Assert.Equal(0, vm.LTLTotalHandlingUnits);
        }
    }
}

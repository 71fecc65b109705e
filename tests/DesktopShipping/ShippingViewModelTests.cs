using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.BatchService;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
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

namespace PriraVik.Tests.DesktopShipping
{
    /// <summary>
    /// The shipping screen's view model as the module registers it, driven through the events the
    /// program publishes, with a recording shipping engine in the transaction store.
    /// </summary>
    public partial class ShippingViewModelTests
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
            public readonly List<string> AddedAs = new List<string>();
            public ShipmentReply AddPackage(Shipment s, string id, int n, string m) { AddedTo.Add(m); AddedAs.Add(id + "/" + n); return new ShipmentReply(); }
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
        internal static void InOwnDomain(string test)
        {
            if (_runner == null)
            {
                // The domain stays until the run ends: unloading it under Mono stops the test host.
                AppDomain domain = AppDomain.CreateDomain("DesktopShipping", null, AppDomain.CurrentDomain.SetupInformation);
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
            public UnityContainer Container = new UnityContainer();
            public Engine Engine = new Engine();
            public object Model;
            public ShippingViewModel ViewModel { get { return (ShippingViewModel)Model; } }
        }

        private static Screen Open(Action<UnityContainer> configure = null)
        {
            var s = new Screen();
            var c = s.Container;
            c.RegisterInstance<IEventAggregator>(s.Events);
            c.RegisterInstance<ITransactionStore>(new Store(s.Engine));
            c.RegisterType<IProfileSettingsService, ProfileSettingsService>();
            c.RegisterInstance<IShippingIntegrationInteractions>(new ShippingIntegrationInteractions());
            c.RegisterInstance<ISelectedIntegration>(new SelectedIntegration());
            c.RegisterInstance<IScaleGeneralSettings>(new ScaleGeneralSettings { ScalePollTimeInSeconds = 30 });
            if (configure != null) configure(c);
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
        public void ShipKey_ShipmentCarriesSavedLabelPrinterReferencesHazmatAndImporter() { InOwnDomain("ShipKey_ShipmentCarriesSavedLabelPrinterReferencesHazmatAndImporter"); }

        public static void ShipKey_ShipmentCarriesSavedLabelPrinterReferencesHazmatAndImporter_Run()
        {
            var printed = new List<PrintDocument>();
            var saved = new Printers { LabelPrinterQueueName = "Zebra", LabelSavePrintType = PriraVik.BusinessObjects.Enums.PrintSaveType.SaveAndPrint, LabelPrinterType = LabelPrinterTypes.Zebra390 };
            var s = Open(c =>
            {
                c.RegisterInstance(PriraVik.Tests.ScreenJobs.Stand<IPrinterSettings>.Of(m => saved));
                c.RegisterInstance(PriraVik.Tests.ScreenJobs.Stand<IPrintDocumentService>.Of(m => { printed.Add((PrintDocument)m.Args[0]); return null; }));
            });
            Recipient(s);
            s.ViewModel.Weight = 2;
            s.ViewModel.Reference = "R1";
            s.ViewModel.PONumber = "PO1";
            var hazmat = new PriraVik.Desktop.Shipping.Models.Hazardous { IsEnabled = true, OfferorName = "Ann" };
            hazmat.Items.Add(new PriraVik.BusinessObjects.Shipping.HazardousItem { UNIdentificationNumber = "UN1845" });
            s.Events.GetEvent<UpdateHazMatEvent>().Publish(hazmat);
            s.Events.GetEvent<UpdatePreassignedTrackingNumbersShipment>().Publish(new PreAssignedTrackingNumber { TrackingNumber = "794600000099" });
            var ior = new IORPopupViewModel(null, s.Events, s.Container, null, null) { Company = "Importer" };
            ior.SaveCommand.Execute(null);
            string id = s.ViewModel.CurrentShipmentID;

            ShipKey(s);

            var shipped = Assert.Single(s.Engine.Shipped);
            Assert.Equal(id, shipped.ID);
            Assert.NotEqual(id, s.ViewModel.CurrentShipmentID);
            var package = shipped.Packages.Single();
            Assert.Equal("R1", package.References.CustomerReference);
            Assert.Equal("PO1", package.References.PONumber);
            Assert.True(shipped.SpecialService.HazardousMaterials.IsEnabled);
            Assert.Equal("UN1845", Assert.Single(package.SpecialServices.HazardousMaterials.HazmatItems).UNIdentificationNumber);
            Assert.Equal("794600000099", package.SpecialServices.PreassignedTrackingNumber.TrackingNumber);
            Assert.True(shipped.SpecialService.ImporterOfRecord.IsEnabled);
            Assert.Equal("Importer", shipped.SpecialService.ImporterOfRecord.CompanyName);
            // The label engine prints the label on the printer saved as Save and Print.
            new PriraVik.Shipping.WebServices.Labels.Ship(s.Container, null, s.Events).PrintLabel(shipped, new ShipmentReply(), "label.188");
            Assert.Equal("Zebra", Assert.Single(printed).PrinterName);
            Assert.Equal(LabelTypes.Zebra388, shipped.PrinterSettings.LabelPrinter.LabelType);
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
            // Ship: the first package opens the shipment, the others are added to its master.
            var together = new LANNEVELFormEventArgs { Ship = true };
            together.Packages.AddRange(new[] { 3, 7, 9 }.Select(k => new PriraVik.Desktop.Shipping.Models.LANNEVELPackage { Weight = k }));
            s.Events.GetEvent<ProcessLANNEVELEvent>().Publish(together);
            Assert.Equal(3, Assert.Single(Assert.Single(s.Engine.Shipped).Packages).Weight);
            Assert.Equal(new List<string> { "M1", "M1" }, s.Engine.AddedTo);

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
            Assert.Equal(new List<string> { "M1", "M1", "M2" }, s.Engine.AddedTo);
        }

        [Fact]
        public void MultiPieceForm_PrintAsYouGoRowShowsItsTrackingNumber() { InOwnDomain("MultiPieceForm_PrintAsYouGoRowShowsItsTrackingNumber"); }

        public static void MultiPieceForm_PrintAsYouGoRowShowsItsTrackingNumber_Run()
        {
            LANNEVELViewModel form = null;
            var s = Open(c => c.RegisterInstance<IMPSViewModel>(form = new LANNEVELViewModel(null, (IEventAggregator)c.Resolve(typeof(IEventAggregator)), c, null, null)));
            Recipient(s);
            s.ViewModel.LANNEVELFormCommand.Execute(null);
            form.CurrentLANNEVELPackage = new PriraVik.Desktop.Shipping.Models.LANNEVELPackage { Weight = 5 };
            form.PrintAsYouGoLANNEVELCommand.Execute(null);
            // The next package is added to the shipment; the first row keeps its own number.
            form.CurrentLANNEVELPackage.Weight = 6;
            form.PrintAsYouGoLANNEVELCommand.Execute(null);
            Assert.Equal(2, form.Packages.Count(k => k.Shipped));
            Assert.Equal("M1", form.Packages[0].TrackingNumber);
        }

        [Fact]
        public void MultiPieceReturn_ReachesThePrintedReturnEngine() { InOwnDomain("MultiPieceReturn_ReachesThePrintedReturnEngine"); }

        public static void MultiPieceReturn_ReachesThePrintedReturnEngine_Run()
        {
            var returned = new List<Shipment>();
            var engine = PriraVik.Tests.ScreenJobs.Stand<IPrintedReturn>.Of(m =>
            {
                if (m.MethodName != "CreateReturn") return null;
                returned.Add((Shipment)m.Args[0]);
                return new ShipmentReply();
            });
            var s = Open(c => c.RegisterInstance<ITransactionStore>(new Store(engine)));
            var form = s.ViewModel.ReturnItem;
            form.Sender.CompanyName = "Customer";
            form.ServiceType = ServiceType.Ground;
            form.ReturnType = ReturnType.Print;
            s.ViewModel.RMAReturn = "RMA7";
            var args = new LANNEVELFormEventArgs { Ship = true, Return = true };
            args.Packages.Add(new PriraVik.Desktop.Shipping.Models.LANNEVELPackage { Weight = 3 });
            args.Packages.Add(new PriraVik.Desktop.Shipping.Models.LANNEVELPackage { Weight = 4 });
            s.Events.GetEvent<ProcessLANNEVELEvent>().Publish(args);

            var r = Assert.Single(returned);
            Assert.Equal(ShipmentType.Return, r.ShipmentType);
            Assert.True(r.Returns.IsEnabled && r.Returns.PrintedLabel.IsEnabled);
            Assert.Equal("Customer", r.Returns.Sender.CompanyName);
            Assert.Equal("123456789", r.Returns.Recipient.AccountNumber);
            Assert.Equal("RMA7", r.Returns.References.RMANumber);
            Assert.Equal(new List<double> { 3, 4 }, r.Returns.Packages.Select(k => k.Weight).ToList());
            Assert.Equal("Return complete", s.ViewModel.ShipmentStatusMessage);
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
    
        /// <summary>The selected Link integration, recording the hooks the screen calls.</summary>
        private sealed class Hooks : ShippingIntegrationBase
        {
            public readonly List<string> Called = new List<string>();
            public bool Veto;
            public Hooks(IUnityContainer c) : base(null, c, null, null) { }
            public override void BeforeAddressBookSendToScreen(ref AddressBookItem item, ref bool sendToScreen) { Called.Add("BeforeAddress " + item.ID); }
            public override void BeforeCreateShipment(ref Shipment shipment, ref bool proceed) { Called.Add("BeforeCreate"); shipment.Recipient.Residential = true; proceed = !Veto; }
            public override void AfterCreateShipment(Shipment shipment, ShipmentReply reply) { Called.Add("AfterCreate " + reply.MasterTrackingNumber.Number); }
            public override void BeforeClearScreen(string screenName, ref bool clearScreen) { Called.Add("BeforeClear " + screenName); clearScreen = !Veto; }
        }

        [Fact]
        public void ShipAddressAndClear_GoThroughTheSelectedIntegrationsHooks() { InOwnDomain("ShipAddressAndClear_GoThroughTheSelectedIntegrationsHooks"); }

        public static void ShipAddressAndClear_GoThroughTheSelectedIntegrationsHooks_Run()
        {
            Hooks hooks = null;
            var s = Open(c => { hooks = new Hooks(c); c.RegisterInstance<ISelectedIntegration>(new SelectedIntegration { Integration = hooks }); });
            Recipient(s);
            s.ViewModel.Weight = 2;
            ShipKey(s);
            Assert.Equal(new[] { "BeforeAddress ACME", "BeforeCreate", "AfterCreate M1" }, hooks.Called);
            Assert.True(Assert.Single(s.Engine.Shipped).Recipient.Residential);

            // A hook that says no stops the ship and keeps the screen.
            hooks.Veto = true;
            ShipKey(s);
            s.ViewModel.ClearCommand.Execute(null);
            Assert.Single(s.Engine.Shipped);
            Assert.Equal("BeforeClear Shipping", hooks.Called.Last());
            Assert.Equal("Acme", s.ViewModel.Recipient.CompanyName);
        }

        [Fact]
        public void HistoryAddPackage_AddsThePackageToTheOpenShipment() { InOwnDomain("HistoryAddPackage_AddsThePackageToTheOpenShipment"); }

        public static void HistoryAddPackage_AddsThePackageToTheOpenShipment_Run()
        {
            var s = Open();
            // Two shipments of the history (rows written without their open shipment index), the
            // clicked one of two packages.
            var other = new ShipmentWriteBackInformation { OpenShipmentID = "", TrackingNumber = "794600000005", MasterTrackingNumber = "794600000005", Company = "Beta", ServiceType = ServiceType.Ground };
            var first = new ShipmentWriteBackInformation { OpenShipmentID = "", TrackingNumber = "794600000011", MasterTrackingNumber = "794600000011", Company = "Acme" };
            var row = new ShipmentWriteBackInformation { OpenShipmentID = "", TrackingNumber = "794600000022", MasterTrackingNumber = "794600000011", Company = "Acme", Address1 = "1 Main St", City = "Memphis", Zip = "38118", Country = "US", ServiceType = ServiceType.PriorityOvernight };
            s.ViewModel.ShippingHistory = new ObservableCollection<ShipmentWriteBackInformation> { other, first, row };
            s.ViewModel.AddHistoryItemCommand.Execute(row);
            s.ViewModel.Weight = 2;
            ShipKey(s);
            Assert.Empty(s.Engine.Shipped);
            Assert.Equal(new List<string> { "794600000011" }, s.Engine.AddedTo);
            Assert.Equal(new List<string> { "/3" }, s.Engine.AddedAs);
            Assert.Equal("Acme", s.ViewModel.Recipient.CompanyName);

            // Once cleared, the screen ships new shipments again.
            s.ViewModel.ClearCommand.Execute(null);
            Recipient(s);
            s.ViewModel.Weight = 2;
            ShipKey(s);
            Assert.Single(s.Engine.Shipped);
        }

        [Fact]
        public void LinkFacades_GetAndSetTheScreensObjects() { InOwnDomain("LinkFacades_GetAndSetTheScreensObjects"); }

        public static void LinkFacades_GetAndSetTheScreensObjects_Run()
        {
            var s = Open();
            var facade = new ShippingScreen(s.Events, s.Container, null);
            facade.Recipient_Set(new RecipientAddress { CompanyName = "Acme", Address1 = "1 Main St", City = "Memphis", Zip = "38118", Country = "US" });
            facade.Service_Set(ServiceType.PriorityOvernight);
            facade.References_Set(new PriraVik.BusinessObjects.Shipping.References { CustomerReference = "R1" });
            s.ViewModel.Weight = 3;

            Assert.Equal("Memphis", facade.Recipient_Get().City);
            Assert.Equal(ServiceType.PriorityOvernight, facade.Service_Get());
            Assert.Equal(PaymentTypes.Sender, facade.Payment_Get().PaymentType);
            Assert.NotNull(facade.DutyTaxesPayment_Get());
            Assert.Empty(facade.Commodities_Get().Items);
            Assert.Equal(3, Assert.Single(facade.Packages_Get()).Weight);
            Assert.Equal("R1", facade.Shipment_Get().Packages[0].References.CustomerReference);

            // The Link script facade sends a recipient class of its own; a multi-piece screen's object is not this form's.
            new PriraVik.Desktop.Link.CSharpActions.Shipping.ShippingScreen(s.Events, s.Container, null).Recipient_Set(new PriraVik.Desktop.Link.CSharpActions.Shipping.Recipient { CompanyName = "Beta" });
            new LANNEVELShippingScreen(s.Events, s.Container, null).Dimensions_Set(new PriraVik.BusinessObjects.Shipping.Dimensions { Length = 9 });
            Assert.Equal("Beta", s.ViewModel.Recipient.CompanyName);
            Assert.NotEqual(9, s.ViewModel.Dimensions.Length);
        }

        [Fact]
        public void LTLTab_ShipsTheFreightShipmentAndAsksForItsPickup() { InOwnDomain("LTLTab_ShipsTheFreightShipmentAndAsksForItsPickup"); }

        public static void LTLTab_ShipsTheFreightShipmentAndAsksForItsPickup_Run()
        {
            var s = Open();
            var asked = new List<CreateLTLPickupEventPayload>();
            s.Events.GetEvent<CreateLTLPickupEvent>().Subscribe(asked.Add);
            Recipient(s);
            var vm = s.ViewModel;
            vm.TabLTLSelected = true;
            vm.LTLServiceType = ServiceType.PriraVikFreightEconomy;
            ShipKey(s);
            Assert.Empty(s.Engine.Shipped);

            vm.LTLLineItem.Weight = 500;
            vm.AddLTLLineItemCommand.Execute(null);
            vm.LTLPickup.IsEnabled = true;
            vm.LTLPickup.ContactName = "Dock";
            vm.CurrentSender.LTLAccountNumber = "700700700";
            ShipKey(s);

            var shipped = Assert.Single(s.Engine.Shipped);
            Assert.Equal(ServiceType.PriraVikFreightEconomy, shipped.Service);
            Assert.Equal(500, Assert.Single(shipped.LTL.LineItems).Weight);
            // Without the billing address dialog the shipper pays, on its freight account.
            Assert.Equal("700700700", shipped.LTL.BillingAddress.AccountNumber);
            var pickup = Assert.Single(asked);
            Assert.Same(shipped, pickup.Shipment);
            Assert.Equal("Dock", pickup.ContactName);
        }

        private sealed class Batches : IBatchService
        {
            public List<BatchServiceItem> BatchItems { get; } = new List<BatchServiceItem> { new BatchServiceItem { Description = "Nightly" } };
        }

        private sealed class OneProfile : IProfileProvider
        {
            public void Delete() { }
            public void Delete(int ID) { }
            public List<PriraVik.BusinessObjects.UserProfile.Profile> Get() { return Get(null, null, true); }
            public PriraVik.BusinessObjects.UserProfile.Profile Get(int ID) { return Get().Single(); }
            public int Insert(PriraVik.BusinessObjects.UserProfile.Profile profile, int? userID = null, int? groupID = null) { return 1; }
            public void Update(PriraVik.BusinessObjects.UserProfile.Profile itemToUpdate) { }
            public List<PriraVik.BusinessObjects.UserProfile.Profile> Get(int? user, List<int> groups, bool returnGlobals) { return new List<PriraVik.BusinessObjects.UserProfile.Profile> { new PriraVik.BusinessObjects.UserProfile.Profile { DatabaseID = 1, Name = "Default" } }; }
        }

        /// <summary>A profile whose only enabled item names the batch to select.</summary>
        private sealed class BatchProfile : IProfileSettingsService
        {
            private const string Key = "BatchProfile-22F3-4511-A779-07A51F4FB6E8";
            public List<PriraVik.BusinessObjects.UserProfile.ProfileItem> ProfileItems { get; set; }
            public void SetProfileItems(IUnityContainer container, PriraVik.BusinessObjects.UserProfile.Profile currentProfile, int id = -1) { }
            public int ProfileGetInt(string ID) { return 0; }
            public double ProfileGetDouble(string ID) { return 0; }
            public bool ProfileItemSet(string ID) { return ID == Key; }
            public string ProfileGetString(string ID) { return ID == Key ? "Nightly" : ""; }
            public bool ProfileItemEnabled(string ID) { return ID == Key; }
            public decimal ProfileGetDecimal(string ID) { return 0; }
            public bool ProfileGetBool(string ID) { return false; }
            public bool ProfileItemBehaviourEnabled(string ID) { return false; }
        }

        [Fact]
        public void Open_ReadsTheBatchesSoTheProfilesBatchCanRun() { InOwnDomain("Open_ReadsTheBatchesSoTheProfilesBatchCanRun"); }

        public static void Open_ReadsTheBatchesSoTheProfilesBatchCanRun_Run()
        {
            var s = Open(c =>
            {
                c.RegisterInstance<IBatchService>(new Batches());
                c.RegisterInstance<IProfileProvider>(new OneProfile());
                c.RegisterInstance<IProfileSettingsService>(new BatchProfile());
            });
            Assert.Equal("Nightly", s.ViewModel.SelectedBatch.Description);
            Assert.True(s.ViewModel.RunBatchCommand.CanExecute(null));
        }

        [Fact]
        public void WebServicesShip_AnnouncesTheShipmentWhoseTrackingNumberTheScreenShows() { InOwnDomain("WebServicesShip_AnnouncesTheShipmentWhoseTrackingNumberTheScreenShows"); }

        public static void WebServicesShip_AnnouncesTheShipmentWhoseTrackingNumberTheScreenShows_Run()
        {
            // The sender's web services gateway is a loopback host that answers the ship with one
            // tracking number (the reply part unqualified, as Mono's client reads it).
            const string soap = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><ProcessShipmentReply>" +
                "<CompletedShipmentDetail xmlns=\"http://priravik.com/ws/ship/v18\"><CompletedPackageDetails><CompletedPackageDetail><OperationalDetail />" +
                "<TrackingIds><TrackingId><TrackingNumber>794600000077</TrackingNumber></TrackingId></TrackingIds></CompletedPackageDetail></CompletedPackageDetails>" +
                "<OperationalDetail /></CompletedShipmentDetail></ProcessShipmentReply></s:Body></s:Envelope>";
            using (var service = new PriraVik.Tests.Engines.LoopbackHttps(r => new[] { "200 OK", "text/xml; charset=utf-8", soap }))
            {
                var sender = new Sender { Name = "Main", AccountNumber = "123456789", Country = "US" };
                sender.WebServicesMeter = new WebServicesUserCredentials { Account = "123456789", Meter = "998877", Server = ServerType.Custom, Gateway = "https://127.0.0.1:" + service.Port + "/ship" };
                var s = Open(c =>
                {
                    c.RegisterInstance<ICurrentSender>(new CurrentSenderService());
                    c.Resolve<ICurrentSender>().SetSender(sender);
                    c.RegisterInstance<IWebServiceAccounts>(new WebServiceAccounts());
                    c.Resolve<IWebServiceAccounts>().Add(sender.WebServicesMeter);
                    c.RegisterInstance<ILocaleService>(new LocaleService());
                    c.RegisterInstance<ITransactionStore>(new Store(new PriraVik.Shipping.WebServices.Labels.Ship(c, null, c.Resolve<IEventAggregator>())));
                });
                var announced = new List<AfterShipmentEventPayload>();
                s.Events.GetEvent<AfterShipmentEventEvent>().Subscribe(announced.Add);
                Recipient(s);
                s.ViewModel.Weight = 2;
                ShipKey(s);

                Assert.Equal("Shipment complete", s.ViewModel.ShipmentStatusMessage);
                Assert.Equal("Acme", Assert.Single(announced).Shipment.Recipient.CompanyName);
                Assert.Equal("794600000077", s.ViewModel.DisplayedTrackingNumber);
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Shipping.ViewModels;
using PriraVik.Shipping.Integration;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;

namespace PriraVik.Tests.ShippingPopups
{
    /// <summary>
    /// The DirectDistribution (IPD) popup as the dashboard opens it: creating a new shipment, or
    /// confirming a stored one, through the shipping engine.
    /// </summary>
    public class IPDPopupTests
    {
        /// <summary>An integration whose before-create hook fills in the invoice number.</summary>
        class ErpHook : RealProxy
        {
            public ErpHook() : base(typeof(IShippingIntegration)) { }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                if (call.MethodName == "BeforeIPDCreate") ((IPD)call.Args[0]).InvoiceNumber = "INV-FROM-ERP";
                return new ReturnMessage(null, call.Args, call.ArgCount, call.LogicalCallContext, call);
            }
        }

        private readonly List<IPD> _sent = new List<IPD>();
        private readonly List<IPD> _saved = new List<IPD>();
        private readonly List<string> _messages = new List<string>();

        private IPDViewModel Popup(Func<IPD, IPDReply> engineReply)
        {
            var events = new EventAggregator();
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(events);
            c.RegisterInstance(Stand<IIPDProvider>.Of(m =>
            {
                if (m.MethodName == "Insert" || m.MethodName == "Update") lock (_saved) _saved.Add((IPD)m.Args[0]);
                return m.MethodName == "GetLatestIORs" ? new List<IPD>() : null;
            }));
            var engine = Stand<IShippingEngine>.Of(m =>
            {
                if (!m.MethodName.EndsWith("IPDShipment")) return null;
                lock (_sent) _sent.Add((IPD)m.Args[0]);
                return engineReply((IPD)m.Args[0]);
            });
            c.RegisterInstance(Stand<ITransactionStore>.Of(m => m.MethodName == "ResolveTransacationProvider" ? engine : null));
            c.RegisterInstance(Stand<ICurrentSender>.Of(m => m.MethodName == "get_CurrentSender" ? new Sender { AccountNumber = "510087020" } : null));
            events.GetEvent<DisplayMessageEvent>().Subscribe(m => { lock (_messages) _messages.Add(m.MessageContents); }, true);
            var vm = new IPDViewModel(null, events, c, null, null);
            vm.Countries = new List<Country> { new Country("CA", "Canada", false) };
            vm.ThirdPartyAccountList = new List<ThirdPartyAccount>();
            return vm;
        }

        private static IPD Stored(bool generatedInvoice)
        {
            var ipd = new IPD { TrackingNumber = "794600000020", Country = "CA", ServiceType = ServiceType.InternationalPriorityDirectDistribution, CreateCommercialInvoice = generatedInvoice, PackageType = AdmissibilityPackageType.BOX };
            ipd.PaymentType.PaymentType = PaymentTypes.Sender;
            ipd.DutyTaxPaymentType.PaymentType = DutyTaxPaymentTypes.BillSender;
            ipd.EEI.EEIFilingType = SEDEEIFilingType.AESCitation;
            ipd.EEI.AESCitationNumber = "X20240501123456";
            return ipd;
        }

        private void Run(IPDViewModel vm)
        {
            vm.CreateCommand.Execute(null);
            Assert.True(SpinWait.SpinUntil(() => _saved.Count > 0 || _messages.Count > 0, 20000));
        }

        [Fact]
        public void Confirm_StoredShipmentWithGeneratedInvoice_SendsTheInvoiceRequest()
        {
            var vm = Popup(ipd => new IPDReply { IPD = new IPD { TrackingNumber = ipd.TrackingNumber } });
            vm.IPD = Stored(true);
            vm.ConfirmShipment = true;

            Run(vm);

            Assert.True(Assert.Single(_sent).CreateCommercialInvoice);
            Assert.Equal("794600000020", Assert.Single(_saved).TrackingNumber);
        }

        [Fact]
        public void Confirm_EngineFails_ShowsTheErrorAndSavesNothing()
        {
            var vm = Popup(ipd => { throw new InvalidOperationException("Ship server down"); });
            vm.IPD = Stored(false);
            vm.ConfirmShipment = true;

            Run(vm);

            Assert.Contains(_messages, m => m.Contains("Ship server down"));
            Assert.Empty(_saved);
        }

        [Fact]
        public void Create_ShipmentChangedByIntegration_IsTheOneSent()
        {
            var vm = Popup(ipd => new IPDReply { IPD = new IPD { TrackingNumber = "794600000030" } });
            vm.Integration = (IShippingIntegration)new ErpHook().GetTransparentProxy();
            vm.IntegrationEnabled = true;
            vm.AESCitation = "X20240501123456";

            Run(vm);

            Assert.Equal("INV-FROM-ERP", Assert.Single(_sent).InvoiceNumber);
            Assert.Equal("INV-FROM-ERP", Assert.Single(_saved).InvoiceNumber);
        }
    }
}

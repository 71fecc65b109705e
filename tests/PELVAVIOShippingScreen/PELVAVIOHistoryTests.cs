using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.GUI.LinkActions;
using PELVAVIO.Shipping.GUI.Models;
using PELVAVIO.Shipping.ServiceAvailability.Services;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;
using PELVAVIO.Shipping.DataProvider;
using PELVAVIO.Shipping.BusinessObjects.Integration;
using PELVAVIO.Shipping.BusinessObjects.Print;
using PELVAVIO.Shipping.ShippingProvider.Utilities;
using PELVAVIO.WebServices;
using ConsignmentBatch = PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Response.ConsignmentBatch;
using ICurrentSender = PriraVik.Client.Infrastructure.Services.ICurrentSender;
using Sender = PriraVik.BusinessObjects.Sender;
using ShippingProvider = PELVAVIO.Shipping.ShippingProvider;
using PriraVik.BusinessObjects;
using ITNTShippingProvider = PELVAVIO.Shipping.BusinessObjects.DataProviders.ITNTShippingProvider;
using IUser = PriraVik.Client.Infrastructure.Authentication.IUser;
using ShipmentStatus = PELVAVIO.Shipping.BusinessObjects.ShipmentStatus;
using Shipment = PELVAVIO.Shipping.BusinessObjects.Shipment;

namespace PriraVik.Tests.PELVAVIOShippingScreen
{
    /// <summary>
    /// 052's shipping history: what a search lists (and Close closes) through 048's filters, and
    /// what the Link action "Cancel and send to hold" stores, what 147 makes of a good print. 048's shipments table holds an ntext
    /// column, which the SQLite stand-in cannot map, so its query runs over rows in memory here.
    /// </summary>
    public class PELVAVIOHistoryTests
    {
        private static PELVAVIOShipmentItem Row(string consignment, DateTime shipDate, string status, bool domestic)
        {
            return new PELVAVIOShipmentItem { ConsignmentNumber = consignment, ShipDate = shipDate, ShipmentStatus = status, Domestic = domestic, SenderID = "" };
        }

        private static IUnityContainer Container(ITNTShippingProvider shipments)
        {
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance(Stand<IApplicationCommands>.Of());
            c.RegisterInstance(Stand<IDispatcher>.Of());
            c.RegisterInstance(Stand<IUser>.Of());
            c.RegisterInstance(Stand<ITNTShipmentProcessLogging>.Of());
            c.RegisterInstance(shipments);
            return c;
        }

        [Fact]
        public void AHistorySearchListsOnlyTheShipmentsThatMeetAllItsFilters()
        {
            DateTime today = DateTime.Now.Date;
            var rows = new List<PELVAVIOShipmentItem> { Row("1", today, "Shipped", true), Row("2", today, "Hold", true), Row("3", today.AddDays(-10), "Shipped", true), Row("4", today, "Shipped", false) };
            IUnityContainer c = Container(Stand<ITNTShippingProvider>.Of());
            c.RegisterInstance(Stand<ITNTAvailableService>.Of());
            c.RegisterInstance(Stand<IAllowedServiceTypes>.Of(m => m.MethodName == "get_AllowedTypes" ? new List<PELVAVIOServiceOfferings>() : null));
            c.RegisterInstance(Stand<ILocationProvider>.Of(m => m.MethodName == "Country_Get" ? (object)new List<PriraVik.BusinessObjects.Country> { new PriraVik.BusinessObjects.Country { Code = "US" } } : null));

            // The Close view's search: today's shipped, outbound domestic shipments.
            var search = new ShipmentHistorySearch(c, c.Resolve<IEventAggregator>()) { CloseView = true };
            search.ShipmentStatus = ShipmentStatus.Shipped;
            search.ShipmentType = SearchServiceGroupingType.Domestic;
            // The filters 048's GetAsync puts on each query of its shipments table.
            var provider = new PELVAVIOShippingProvider(new EnterpriseLibraryLoggerAdapter(), c, c.Resolve<IEventAggregator>());
            MethodInfo filters = typeof(PELVAVIOShippingProvider).GetMethod("addSearchFilters", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(IQueryable<PELVAVIOShipmentItem>), typeof(List<ShipmentSearchCriteria>) }, null);
            var found = (IQueryable<PELVAVIOShipmentItem>)filters.Invoke(provider, new object[] { rows.AsQueryable(), search.Criteria });

            Assert.Equal("1", Assert.Single(found).ConsignmentNumber);
        }

        [Fact]
        public void CancelAndSendToHoldStoresTheShipmentOnHold()
        {
            Shipment stored = null;
            IUnityContainer c = Container(Stand<ITNTShippingProvider>.Of(m =>
            {
                if (m.MethodName == "InsertAsync") stored = (Shipment)m.Args[0];
                return Task.FromResult(new DatabaseMessage<string> { Status = true });
            }));
            // As the ship button hands it over: converted from the screen's new shipment.
            var shipment = new Shipment { Status = ShipmentStatus.Created };
            var values = new Dictionary<string, object> { { "Object", shipment }, { "EventID", "PELVAVIO_BEFORE_SHIP_SHIPMENT" }, { "Proceed", true } };

            new CancelAndSendToHold(c).ApplyAction(ref values, null);

            Assert.False((bool)values["Proceed"]);
            Assert.Same(shipment, stored);
            Assert.Equal(ShipmentStatus.Hold, stored.Status);
        }

        [Fact]
        public void AGoodPrintLeavesTheShipmentPrinted()
        {
            IUnityContainer c = Container(Stand<ITNTShippingProvider>.Of());
            c.RegisterInstance(Stand<ILogger>.Of());
            // 147's settings, each left off.
            new ShippingProvider.ModuleBootstrapper(c).Initialize();
            c.RegisterInstance(Stand<ITNTShipmentProcessLogging>.Of());
            c.RegisterInstance(Stand<ITNTConfigurationItems>.Of(m => ((MethodInfo)m.MethodBase).ReturnType == typeof(object) ? "False" : null));
            c.RegisterInstance(Stand<IProfileSettingsService>.Of());
            c.RegisterInstance(Stand<ICurrentSender>.Of(m => new Sender()));
            c.RegisterInstance(Stand<IIntegrationHelper>.Of(m => ((MethodInfo)m.MethodBase).ReturnType == typeof(bool) ? (object)true : null));
            c.RegisterInstance(Stand<IExpressConnectBuilder>.Of(m => new ConsignmentBatch()));
            c.RegisterInstance(Stand<ITNTExpressAPIManager>.Of(m => ((MethodInfo)m.MethodBase).ReturnType == typeof(string) ? "<consignmentBatch/>" : null));
            c.RegisterInstance(Stand<ILocationProvider>.Of());
            // 153 answers each document printed without an error.
            c.RegisterInstance(Stand<IPrintManager>.Of(m => m.MethodName == "PrintDocuments"
                ? ((List<PrintItem>)m.Args[0]).Select(i => new PrintResponse { DocumentType = i.DocumentType, DocumentReference = i.DocumentReference }).ToList()
                : ((MethodInfo)m.MethodBase).ReturnType == typeof(string) ? "" : null));
            var shipment = new Shipment();
            shipment.Packages.Add(new Package());
            shipment.Documents.UserSelectedPrintedDocuments = true;
            shipment.Documents.OutboundConsignmentNote = true;

            ShipmentReply reply = new ShippingProvider.Services.PELVAVIOShippingProvider(c, c.Resolve<IEventAggregator>()).Ship(shipment, new List<string>());

            Assert.Equal(ShipmentStatus.Printed, reply.Shipment.Status);
        }
    }
}

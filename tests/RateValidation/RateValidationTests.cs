using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.RateValidation.Models;
using PriraVik.Desktop.RateValidation.Services;
using PriraVik.Rating.BusinessObjects.Models;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;

namespace PriraVik.Tests.RateValidation
{
    public class WebServicesRater : IRate
    {
        public readonly List<string> Seen = new List<string>();
        public List<ShipmentReply> RateAll(Shipment s) { return null; }
        public ShipmentReply Rate(Shipment s)
        {
            Seen.Add(s.Packages.Count + " x " + s.Packages.Sum(p => p.Weight));
            return new ShipmentReply();
        }
    }

    public class RateValidationTests
    {
        public class Row { public string Name { get; set; } }

        [Fact]
        public void EverySenderIsRatedWithTheRowsOwnPackages()
        {
            var c = new UnityContainer();
            var senders = new List<Sender>
            {
                new Sender { Name = "A", AccountNumber = "1", City = "Memphis", WebServicesMeter = new WebServicesUserCredentials() },
                new Sender { Name = "B", AccountNumber = "2", City = "Memphis", WebServicesMeter = new WebServicesUserCredentials() },
            };
            c.RegisterInstance(Stand<ISenderHelper>.Of(m => m.MethodName == "GetSenders" ? senders : null));
            c.RegisterInstance(Stand<ICurrentSender>.Of(m => senders[0]));
            c.RegisterInstance(Stand<IMeterLogger>.Of());
            c.RegisterInstance(Stand<IUploadStatusToFactor>.Of());
            c.RegisterInstance(Stand<IFSMSRateDownloadNeed>.Of());
            c.RegisterInstance(Stand<IFSMSCurrentBatchStatus>.Of());
            c.RegisterInstance(Stand<ICityService>.Of(m => new List<City>()));
            var integration = new IntegrationService();
            integration.Add(new IntegrationServiceItem { IntegrationGUID = "BatchRate_RVA_20210318" });
            c.RegisterInstance<IIntegrationService>(integration);
            var ws = new WebServicesRater();
            c.RegisterInstance<IRate>("ws", ws);
            var row = new BatchRateItem { AllSenders = true };
            row.Shipment.ServiceType = ServiceType.Ground;
            row.Shipment.Recipient.Zip = "10001";
            row.Shipment.Recipient.Country = "US";
            row.Shipment.TotalPackages = 2;
            row.Shipment.TotalWeight = 20;
            var info = new BatchInformation(new EventAggregator(), c, new EnterpriseLibraryLoggerAdapter(), new UserSecurityPermissions())
            {
                BatchID = "BatchRate_RVA_20210318", InputObject = row, AdditionalSettings = new BatchDetails()
            };

            new BatchProvider().ProcessItem(info);

            Assert.Equal(new[] { "1 x 10", "1 x 10" }, ws.Seen);
        }

        [Fact]
        public void CompareWithNoToleranceFlagsTheDifference()
        {
            var r = new BatchResultItem { FSMS = new RateReply(), WebServices = new RateReply() };
            r.FSMS.Charges.NetCharge.NetCharge = 104m;
            r.WebServices.Charges.NetCharge.NetCharge = 100m;
            r.Compare(false, false, 0);

            Assert.Equal("LightCoral", r.Color);
        }

        [Fact]
        public void TablesAndImportsReportWhatTheyMeet()
        {
            var table = ObjectToDataTable.ObjectsToTable(new List<object> { new Row { Name = "x" }, null }, typeof(Row));
            object shipment = new ShipmentLite();
            var errors = ObjectsToFields.SetFields(ref shipment, new List<ImportValues> { new ImportValues { Destination = "->Packages->Weight", Value = "heavy" } });

            Assert.Equal(2, table.Rows.Count);
            Assert.Single(errors);
        }
    }
}

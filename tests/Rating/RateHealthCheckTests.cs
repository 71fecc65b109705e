using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.RateValidation.Models;
using PriraVik.Desktop.RateValidation.Services;
using PriraVik.Desktop.RateValidation.ViewModels;
using PriraVik.Rating.BusinessObjects.Models;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Unity.Lifetime;
using Xunit;

namespace PriraVik.Tests.Rating
{
    public class RateHealthCheckTests
    {
        private static RateReply Reply(decimal net)
        {
            var r = new RateReply();
            r.Charges.NetCharge.NetCharge = net;
            return r;
        }

        [Fact]
        public void RatingRequestIsBuiltFromTheScreenShipment()
        {
            var lite = new ShipmentLite { ServiceType = ServiceType.SmartPostParcelSelect };
            lite.Sender.Country = "US";
            lite.Sender.Zip = "38017";
            lite.Recipient.Country = "US";
            lite.Recipient.Zip = "10001";
            lite.Packages.Add(new PackageLite { Weight = 3 });
            lite.SmartPost.HubID = "5531 - North";
            lite.ShipmentSpecialServices.COD = true;

            Shipment s = new ShipmentLiteToShipmentConverterModified().ConvertShipmentLiteToShipment(lite, false);

            Assert.Equal(ServiceType.SmartPostParcelSelect, s.Service);
            Assert.Equal("10001", s.Recipient.Zip);
            Assert.Single(s.Packages);
            Assert.Equal(3, s.Packages[0].Weight);
            Assert.Equal("5531", s.SmartPost.HubID);
            Assert.Equal(SmartPostServiceTypes.SmartPostParcelSelect, s.SmartPost.ServiceType);
            Assert.Equal(1500, s.SpecialService.COD.Amount);
        }

        [Fact]
        public void CompareFlagsDifferencesAgainstTheTolerance()
        {
            var within = new BatchResultItem { FSMS = Reply(104m), WebServices = Reply(100m) };
            within.Compare(false, false, 5);
            var beyond = new BatchResultItem { FSMS = Reply(104m), WebServices = Reply(100m) };
            beyond.Compare(false, false, 3);
            var equal = new BatchResultItem { FSMS = Reply(100m), WebServices = Reply(100m) };
            equal.Compare(false, false, 0);

            Assert.Equal(new[] { "Net Charge: valid-diff 4(4.00%)" }, within.Status);
            Assert.Equal(new[] { "Net Charge: difference 4(4.00%)" }, beyond.Status);
            Assert.Empty(equal.Status);
        }

        [Fact]
        public void CompareReportsMissingRepliesAndStopsAtTheFirstError()
        {
            var missing = new BatchResultItem();
            missing.Compare(true, true, 5);
            var failed = new BatchResultItem { FSMS = Reply(1m), WebServices = Reply(2m) };
            failed.FSMS.Error = true;
            failed.WebServices.Error = true;
            failed.Compare(true, true, 5);

            Assert.Equal(new[] { "FSMS Not Rated", "WS Not Rated" }, missing.Status);
            Assert.Single(failed.Status);
        }
    
        /// <summary>
        /// The Rate Health Check screen runs its chosen rating batch through the shell's batch run
        /// (BatchRunEvent) and follows that run's start and end as the Link engine announces them.
        /// </summary>
        [Fact]
        public void RunBatchStartsTheChosenBatchAndFollowsItsRunToTheEnd()
        {
            var events = new EventAggregator();
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(events);
            var notices = new List<string>();
            c.RegisterInstance(Stand<IApplicationCommands>.Of(m => { if (m.MethodName == "NotificationAreaMessage") notices.Add((string)m.Args[0]); return null; }));
            c.RegisterInstance(Stand<IDispatcher>.Of());
            var saved = new List<object>();
            c.RegisterInstance(Stand<IFSMSRateStatus>.Of(m => { if (m.MethodName == "SetAccountStatus") saved.Add(m.Args[0]); return null; }));
            c.RegisterInstance(Stand<IFSMSDownloadStatus>.Of());
            c.RegisterType<IFSMSCurrentBatchStatus, FSMSCurrentBatchStatus>(new ContainerControlledLifetimeManager());
            c.RegisterInstance<IIntegrationService>(new IntegrationService());
            var daily = new IntegrationWizardItem { DatabaseID = 5, Name = "Daily rates", BatchMappings = new Dictionary<int, string> { { 7, "RVA-type" } } };
            var instance = Stand<IIntegrationWizardEngine>.Of(m => m.MethodName == "GetWizardBatches" ? new List<IntegrationWizardItem> { daily }
                : m.MethodName == "get_ImportMappingTypeGUID" ? "RVA-type" : null);
            var asked = new List<int>();
            c.RegisterInstance(Stand<IIntegrationWizardEngine>.Of(m =>
            {
                if (m.MethodName == "GetNewIntegrationInstance") { asked.Add((int)m.Args[0]); return instance; }
                return m.MethodName == "GetWizardBatches" ? new List<IntegrationWizardItem> { daily } : null;
            }));
            BatchRunEventArgs run = null;
            events.GetEvent<BatchRunEvent>().Subscribe(p => run = p, true);
            var screen = new MainViewModel(null, events, c, new EnterpriseLibraryLoggerAdapter(), new UserSecurityPermissions());
            Assert.True(SpinWait.SpinUntil(() => screen.Batches.Count == 1, TimeSpan.FromSeconds(30)));

            screen.SelectedBatch = screen.Batches[0];
            screen.RunBatchCommand.Execute(null);

            Assert.Equal(new[] { 5 }, asked);
            Assert.Same(instance, run.WizardMappings);
            Assert.Equal("RVA-type", run.BatchTypeGUID);
            Assert.False(Assert.IsType<BatchDetails>(run.AdditionalSettings).UploadToFactor);
            events.GetEvent<BatchStarted>().Publish("another job");
            Assert.False(screen.BatchInfo.BatchProgressBarVisible);
            events.GetEvent<BatchStarted>().Publish(run.UniqueJOBId);
            Assert.True(screen.BatchInfo.BatchProgressBarVisible);
            events.GetEvent<BatchComplete>().Publish(new BatchCompleteEventArgs { JobID = run.UniqueJOBId, RowCount = 1, Successes = 1 });
            Assert.False(screen.BatchInfo.BatchProgressBarVisible);
            Assert.Equal("Batch Complete", screen.BatchInfo.BatchProgressBarMessage);
            Assert.Equal(new[] { "RVA Batch Complete" }, notices);
            Assert.Single(saved);
        }
    }
}

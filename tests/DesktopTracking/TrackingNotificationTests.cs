using System;
using System.IO;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Tracking;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Tracking.ViewModels;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;

namespace PriraVik.Tests.DesktopTracking
{
    /// <summary>080 Tracking: a notification that fails to go out, and single-file SPODs.</summary>
    public class TrackingNotificationTests
    {
        /// <summary>The carrier cannot be reached.</summary>
        private sealed class Offline : ISendEmailAlert
        {
            public TrackingNotificationReply Notify(TrackingNotification r, IUnityContainer container, ILogger logger, IEventAggregator eventaggregator, WSSettings wsSettings, string JobGUID = "")
            {
                throw new System.Net.WebException("The remote name could not be resolved");
            }
        }

        [Fact]
        public void ANotificationThatCouldNotBeSentIsReportedAsFailed()
        {
            var c = new UnityContainer();
            var events = new EventAggregator();
            TrackingJobsTests.Handler(c, events, new Offline());
            TrackingNotificationCompleteArgs result = null;
            var done = new ManualResetEventSlim();
            events.GetEvent<TrackingNotificationCompleted>().Subscribe(e => { result = e; done.Set(); }, true);

            events.GetEvent<TrackingNotificationRequested>().Publish(new TrackingNotificationEventArgs { Alert = new ShipAlert { TrackingNumber = "794837196281" } });

            Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
            Assert.True(result.Error);
        }

        [Fact]
        public void SingleFileSPODsAreMergedIntoOneFileInTheFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "tracking-spods");
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
            Directory.CreateDirectory(folder);
            foreach (string name in new[] { "794600000001.pdf", "794600000002.pdf" })
                using (var pdf = new PdfDocument()) { pdf.AddPage(); pdf.Save(Path.Combine(folder, name)); }
            var store = Stand<ITransactionStore>.Of(m => m.MethodName == "ResolveTransacationProvider" ? Stand<IDownloadSPOD>.Of() : null);
            var c = new UnityContainer();
            c.RegisterInstance(store);
            var spods = new ThreadedSPOD(new EventAggregator(), c, new EnterpriseLibraryLoggerAdapter(), 4);

            spods.StartProcessing(new SPODData[0], folder + Path.DirectorySeparatorChar, null, true);

            using (var merged = PdfReader.Open(Path.Combine(folder, "tracking-spods.pdf"), PdfDocumentOpenMode.Import))
                Assert.Equal(2, merged.PageCount);
        }

        [Fact]
        public void AShipAlertThatCouldNotBeSentComesBackAsAFailedReplyForItsTrackingNumber()
        {
            ISendEmailAlert carrier = new Offline();
            var c = new UnityContainer();
            c.RegisterInstance(Stand<ITransactionStore>.Of(m => m.MethodName == "ResolveTransacationProvider" ? carrier : null));
            var alerts = new ThreadedShipAlert(new EventAggregator(), c, new EnterpriseLibraryLoggerAdapter(), 4);

            alerts.StartProcessing(new[] { new TrackingNotification { TrackingNumber = "794837196282" } }, null);

            TrackingNotificationReply failed = Assert.Single(alerts.results);
            Assert.Equal("794837196282", failed.TrackingNumber);
            Assert.True(failed.Error);
            Assert.Contains("could not be resolved", failed.Message);
        }
    }
}

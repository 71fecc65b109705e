using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using PriraVik.BusinessObjects.Pickup;
using PriraVik.BusinessObjects.Pickup.DataProviders;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Desktop.Pickups.Interfaces;
using PriraVik.Desktop.Pickups.Services;
using PriraVik.Desktop.Pickups.ViewModels;
using PriraVik.Pickups.Data.SQLProvider;
using PriraVik.Tests.DataProviders;
using PriraVik.Tests.Engines;
using PriraVik.Tests.Infrastructure;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;
using AmPm = PriraVik.BusinessObjects.Shipping.Enums.AmPm;
using PickupModel = PriraVik.BusinessObjects.Pickup.Models.Pickup;

namespace Tests.Pickups
{
    /// <summary>
    /// The Pickups screen and the pickup batch over 024's providers on a local database, for a
    /// sender with a web services meter, with the carrier engine each test gives.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class PickupJobsTests
    {
        private readonly SettingsFolderFixture _folder;

        public PickupJobsTests(SettingsFolderFixture folder)
        {
            _folder = folder;
        }

        private EngineHost Host(object engine, int proxyPort = 0)
        {
            LocalDatabase.Create(_folder.Root, PickupsProviderTests.Pickups, PickupsProviderTests.BatchErrors);
            var host = new EngineHost(proxyPort: proxyPort);
            host.Container.RegisterInstance<IUser>(new PriraVik.Client.Infrastructure.Authentication.User { UserName = "ann" });
            host.Container.RegisterInstance(Stand<ITransactionStore>.Of(m => engine));
            host.Container.RegisterType<IAvailablePickupsPopupPopupViewModel, AvailablePickupsPopupPopupViewModel>();
            host.Container.RegisterInstance(Stand<IAvailablePickupsPopupPopupView>.Of());
            new DataProviderModule(host.Container).Initialize();
            return host;
        }

        private static PickupViewModel Screen(EngineHost host, DateTime ready)
        {
            SynchronizationContext ui = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            PickupViewModel screen;
            try { screen = new PickupViewModel(null, host.Container, host.Events, host.Logger); }
            finally { SynchronizationContext.SetSynchronizationContext(ui); }
            var p = screen.CurrentPickup;
            p.CompanyName = "Acme"; p.Street1 = "1 Main St"; p.City = "Memphis"; p.State = "TN"; p.PostalCode = "38118"; p.CountryCode = "US";
            p.CarrierCode = CarrierCodeType.FDXE;
            // The date picker sets the date, the hour, minute and AM/PM lists the times.
            p.ReadyTimestamp = ready.Date;
            screen.ReadyTime.Hour = ready.ToString("hh");
            screen.ReadyTime.Minute = ready.ToString("mm");
            screen.ReadyTime.AmPm = ready.Hour < 12 ? AmPm.AM : AmPm.PM;
            screen.LatestTime.Hour = "04";
            screen.LatestTime.Minute = "30";
            return screen;
        }

        private static void Exit(EngineHost host)
        {
            host.Events.GetEvent<ExitApplicationNotification>().Publish("");
        }

        [Fact]
        public void AnAvailabilityRequestSaysItsDayAndItsOptionsComeBack()
        {
            DateTime day = DateTime.Today.AddDays(2);
            string soap = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>" +
                "<PickupAvailabilityReply xmlns=\"http://priravik.com/ws/pickup/v11\"><HighestSeverity>SUCCESS</HighestSeverity>" +
                "<Notifications><Severity>SUCCESS</Severity><Message>Request was successfully processed.</Message></Notifications>" +
                "<Options><Carrier>FDXE</Carrier><PickupDate>" + day.ToString("yyyy-MM-dd") + "T00:00:00</PickupDate><Available>true</Available></Options>" +
                "</PickupAvailabilityReply></s:Body></s:Envelope>";
            // The machine's proxy is a loopback host that answers the tunnelled call itself.
            using (var proxy = new LoopbackHttps(proxy: true, reply: r => new[] { "200 OK", "text/xml; charset=utf-8", soap }))
            {
                var host = Host(new PriraVik.Transaction.WebServices.Pickups.Pickups(), proxy.Port);
                try
                {
                    var screen = Screen(host, day.AddHours(10));
                    AvailablePickupsPopupPopupViewModel popup = null;
                    host.Events.GetEvent<OpenPopupWindow>().Subscribe(p => popup = (AvailablePickupsPopupPopupViewModel)p, true);
                    screen.Dimensions.Length = 48; screen.Dimensions.Width = 40; screen.Dimensions.Height = 30;

                    screen.CheckAvailability();

                    Assert.Contains("<PickupRequestType>FUTURE_DAY</PickupRequestType>", proxy.Requests.Last().Body);
                    Assert.Contains("<PackageReadyTime>10:00:00</PackageReadyTime>", proxy.Requests.Last().Body);
                    Assert.Contains("<CustomerCloseTime>16:30:00</CustomerCloseTime>", proxy.Requests.Last().Body);
                    Assert.Contains("<Length>48</Length>", proxy.Requests.Last().Body);
                    Assert.True(popup != null, screen.Message);
                    Assert.Equal(day, popup.AvailablePickupOptions.Single().PickupDate);
                }
                finally { Exit(host); }
            }
        }

        [Fact]
        public void APickupSavedForALaterDayIsReadBackAndCancelledWithThatDay()
        {
            DateTime ready = DateTime.Today.AddDays(3).AddHours(9);
            var sent = new List<object>();
            var host = Host(Stand<IPickup>.Of(m =>
            {
                sent.Add(m.Args[0]);
                return m.MethodName == "CreatePickup" ? (object)new CreatePickupReply { PickupConfirmationNumber = "C7", Location = "NQA" } : new CancelPickupReply { HighestSeverity = NotificationSeverityType.SUCCESS };
            }));
            try
            {
                var screen = Screen(host, ready);
                screen.CreatePickup(null);
                Assert.Equal(ready.AddHours(7).AddMinutes(30), ((CreatePickupRequest)sent[0]).OriginDetail.CompanyCloseTime);

                screen.AllDates = false;
                screen.Search();
                PickupModel saved = screen.Pickups.Single();
                Assert.Equal(ready, saved.ReadyTimestamp);
                screen.CancelPickup(saved, "Closed");

                Assert.Equal(ready.Date, ((CancelPickupRequest)sent[1]).ScheduledDate);
                Assert.Empty(host.Container.Resolve<IPickupProvider>().Get());
            }
            finally { Exit(host); }
        }

        [Fact]
        public void TheScreensResidentialTrackingAndExpressFreightValuesReachTheCreateRequest()
        {
            var sent = new List<object>();
            var host = Host(Stand<IPickup>.Of(m => { sent.Add(m.Args[0]); return new CreatePickupReply { Error = true }; }));
            try
            {
                var screen = Screen(host, DateTime.Today.AddDays(1).AddHours(9));
                screen.CurrentPickup.CarrierCode = CarrierCodeType.FDEF;
                screen.Residential = true;
                screen.TrackingNumber = "7949";
                screen.Dimensions.Length = 48;
                screen.TrailerSize = TrailerSizeType.TRAILER_28_FT;
                screen.TruckType = TruckType.LIFTGATE;
                screen.BookingNumber = "B12";
                screen.CreatePickup(null);

                var request = (CreatePickupRequest)sent.Single();
                Assert.True(request.OriginDetail.PickupLocation.Address.Residential);
                Assert.Equal("7949", request.TrackingNumber);
                Assert.Equal(48, request.ExpressFreightDetail.Dimensions.Length);
                Assert.Equal(TrailerSizeType.TRAILER_28_FT, request.ExpressFreightDetail.TrailerSize);
                Assert.Equal(TruckType.LIFTGATE, request.ExpressFreightDetail.TruckType);
                Assert.Equal("B12", request.ExpressFreightDetail.BookingNumber);
            }
            finally { Exit(host); }
        }

        [Fact]
        public void AnExpressFreightPickupGoesToTheCarrierAsFDEF()
        {
            string soap = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>" +
                "<CreatePickupReply xmlns=\"http://priravik.com/ws/pickup/v11\"><HighestSeverity>SUCCESS</HighestSeverity></CreatePickupReply></s:Body></s:Envelope>";
            using (var proxy = new LoopbackHttps(proxy: true, reply: r => new[] { "200 OK", "text/xml; charset=utf-8", soap }))
            {
                var host = Host(new PriraVik.Transaction.WebServices.Pickups.Pickups(), proxy.Port);
                try
                {
                    var screen = Screen(host, DateTime.Today.AddDays(1).AddHours(9));
                    screen.CurrentPickup.CarrierCode = CarrierCodeType.FDEF;
                    screen.CreatePickup(null);

                    Assert.True(proxy.Requests.Count > 0, screen.Message);
                    Assert.Contains("<CarrierCode>FDEF</CarrierCode>", proxy.Requests.Last().Body);
                }
                finally { Exit(host); }
            }
        }

        [Fact]
        public void APickupImportedForAnOrderNumberFillsTheFormThatSendsIt()
        {
            var sent = new List<object>();
            var host = Host(Stand<IPickup>.Of(m => { sent.Add(m.Args[0]); return new CreatePickupReply { Error = true }; }));
            try
            {
                var screen = Screen(host, DateTime.Today.AddDays(1).AddHours(9));
                var published = new List<IntegrationWizardObjectLoadedEventPayload>();
                host.Events.GetEvent<IntegrationWizardObjectPublishedEvent>().Subscribe(p => published.Add(p), true);
                var imported = new PickupModel { IntegrationID = "SO-7", CompanyName = "Widgets", ReadyTimestamp = DateTime.Today.AddDays(2).AddHours(10), CompanyCloseTime = DateTime.Today.AddDays(2).AddHours(15) };
                var payload = new IntegrationWizardObjectLoadedEventPayload { IntegrationGUID = "PickupCreate-AD2B-8CB749C2D46D", MappedItems = new List<object> { imported } };
                host.Events.GetEvent<IntegrationWizardObjectLoadedEvent>().Publish(payload);
                screen.CreatePickup(null);

                var request = (CreatePickupRequest)sent.Single();
                Assert.Equal("Widgets", request.OriginDetail.PickupLocation.Contact.CompanyName);
                Assert.Equal(imported.CompanyCloseTime, request.OriginDetail.CompanyCloseTime);
                Assert.Same(payload, published.Single());
            }
            finally { Exit(host); }
        }

        [Fact]
        public void ABookedBatchRowIsSavedAsAPickupAndARefusedOneAsABatchError()
        {
            CreatePickupReply answer = null;
            var host = Host(Stand<IPickup>.Of(m => answer));
            try
            {
                foreach (var reply in new[] { new CreatePickupReply { PickupConfirmationNumber = "C7", Location = "NQA" }, new CreatePickupReply { Error = true, Message = "Bad zip" } })
                {
                    answer = reply;
                    var row = new PickupModel { CompanyName = "Acme", Street1 = "1 Main St", City = "Memphis", CountryCode = "US", ReadyTimestamp = DateTime.Today.AddHours(9) };
                    new PickupsBatchProvider().ProcessItem(new BatchInformation(host.Events, host.Container, host.Logger, null) { InputObject = row, BatchID = "B1", RowIndex = 1, WebServiceSettings = new WSSettings() });
                }

                var errors = host.Container.Resolve<IBatchErrorsProvider>();
                for (int i = 0; i < 100 && errors.GetBatch("B1").Count == 0; i++) Thread.Sleep(50);
                Assert.Equal("Bad zip", errors.GetBatch("B1").Single().Error);
                Assert.Equal("C7", host.Container.Resolve<IPickupProvider>().Get().Single().ConfirmationCode);
            }
            finally { Exit(host); }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Desktop.Rating.Models;
using PriraVik.Desktop.Rating.Services;
using PriraVik.Desktop.Rating.ViewModels;
using PriraVik.Desktop.Rating.Views;
using PriraVik.Rating.BusinessObjects.Enums;
using PriraVik.Tests.Data;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;
using Commodity = PriraVik.BusinessObjects.Commodity;
using IDispatcher = PriraVik.Desktop.Rating.Utilities.IDispatcher;
using Message = PriraVik.Client.Infrastructure.Message;

namespace PriraVik.Tests.Rating
{
    /// <summary>
    /// The Rates screen: what its fields set (ScreenInformation, the package rows) is what the
    /// quote sends to the rate engine of the transaction store.
    /// </summary>
    public class RatingScreenTests
    {
        private sealed class PopupView : IRateAllPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        private sealed class EulaView : IAcceptEULAPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        /// <summary>The rates screen as the program makes it, rating through the given engine.</summary>
        internal static RatingViewModel Screen(IUnityContainer c, RateFromShippingTests.Engine engine)
        {
            var events = new EventAggregator();
            c.RegisterInstance<IEventAggregator>(events);
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            c.RegisterType<IUserSecurityPermissions, UserSecurityPermissions>();
            c.RegisterInstance<ITransactionStore>(new RateFromShippingTests.Store(engine));
            c.RegisterType<IDispatcher, RateFromShippingTests.NoUiThread>();
            c.RegisterType<IRateAllPopupView, PopupView>();
            c.RegisterInstance<ISettingsContext>(new SettingsContext());
            c.RegisterInstance<IUser>(new User());
            c.RegisterType<ISettingsCollection, FSQSettings>(SettingsName.Name);
            var sender = new CurrentSenderService();
            sender.SetSender(new Sender { AccountNumber = "123456789", Country = "US", PostalCode = "38017", City = "Collierville", State = "TN" });
            c.RegisterInstance<ICurrentSender>(sender);
            var screen = new RatingViewModel(null, events, c, new EnterpriseLibraryLoggerAdapter(), new UserSecurityPermissions());
            // The screen fills the sender from the current sender once it has loaded.
            Assert.True(SpinWait.SpinUntil(() => screen.ScreenInformation.SenderZip == "38017", TimeSpan.FromSeconds(30)));
            return screen;
        }

        [Fact]
        public void QuoteRatesTheShipmentTheScreenFieldsHold()
        {
            var engine = new RateFromShippingTests.Engine();
            engine.Replies.Add(RateFromShippingTests.Reply(ServiceType.PriorityOvernight, 41.5m, 52m, new DateTime(2024, 5, 3)));
            var c = new UnityContainer();
            var screen = Screen(c, engine);
            var events = c.Resolve<IEventAggregator>();
            Message shown = null;
            RateAllPopupViewModel popup = null;
            var opened = new ManualResetEventSlim();
            events.GetEvent<DisplayMessageEvent>().Subscribe(m => { shown = m; opened.Set(); }, true);
            events.GetEvent<OpenPopupWindow>().Subscribe(vm => { popup = vm as RateAllPopupViewModel; opened.Set(); }, true);

            // What the screen's fields write, on the UI thread as in the program: the totals the
            // screen recounts there after each row edit do not walk the rows while they are rebuilt.
            c.Resolve<IDispatcher>().Invoke(() =>
            {
                screen.ScreenInformation.SelectedRatingType = RatingType.Rating;
                var us = new Country { Code = "US", Name = "United States" };
                screen.ScreenInformation.SelectedSenderCountry = us;
                screen.ScreenInformation.SelectedRecipientCountry = us;
                screen.ScreenInformation.RecipientZip = "10001-1234";
                screen.ScreenInformation.SelectedServiceType = ServiceType.PriorityOvernight;
                screen.ScreenInformation.SelectedPackageType = PackageTypes.YourPackaging;
                screen.Packages[0].NumberOfPackages = 2;
                screen.Packages[0].Weight = 4.5m;
            });
            screen.QuoteCommand.Execute(null);

            Assert.True(opened.Wait(TimeSpan.FromSeconds(30)), "no reply");
            Assert.True(shown == null, shown?.MessageContents);
            Assert.Equal("38017", engine.Asked.Sender.Zip);
            Assert.Equal("US", engine.Asked.Recipient.Country);
            Assert.Equal("100011234", engine.Asked.Recipient.Zip);
            Assert.Equal(ServiceType.PriorityOvernight, engine.Asked.Service);
            Package row = Assert.Single(engine.Asked.Packages);
            Assert.Equal(2, row.NumberOfPackages);
            Assert.Equal(4.5, row.Weight);
            Assert.Equal("41.50 USD", popup.Items.Single(i => i.Reply != null).FormattedNet);
        }

        /// <summary>
        /// A quote of the screen's default rating type keeps the package rows, so a second quote
        /// rates them again (only transit-time and quick-quote requests clear them).
        /// </summary>
        [Fact]
        public void ASecondQuoteSendsThePackageRowsAgain()
        {
            var engine = new RateFromShippingTests.Engine();
            engine.Replies.Add(RateFromShippingTests.Reply(ServiceType.PriorityOvernight, 41.5m, 52m, new DateTime(2024, 5, 3)));
            var screen = Screen(new UnityContainer(), engine);
            var us = new Country { Code = "US", Name = "United States" };
            screen.ScreenInformation.SelectedSenderCountry = us;
            screen.ScreenInformation.SelectedRecipientCountry = us;
            screen.ScreenInformation.RecipientZip = "10001";
            screen.ScreenInformation.SelectedServiceType = ServiceType.PriorityOvernight;
            screen.Packages[0].NumberOfPackages = 2;
            screen.Packages[0].Weight = 4.5m;

            screen.QuoteCommandExecute(null).Wait();
            engine.Asked = null;
            screen.QuoteCommandExecute(null).Wait();

            Package row = Assert.Single(engine.Asked.Packages);
            Assert.Equal(2, row.NumberOfPackages);
            Assert.Equal(4.5, row.Weight);
        }

        /// <summary>
        /// An LTL freight quote on a US lane offers the customer's own packaging only (the
        /// screen's freight rating request).
        /// </summary>
        [Fact]
        public void AnLtlFreightQuoteOffersOnlyYourOwnPackaging()
        {
            var screen = Screen(new UnityContainer(), new RateFromShippingTests.Engine());
            var us = new Country { Code = "US", Name = "United States" };
            screen.ScreenInformation.SelectedSenderCountry = us;
            screen.ScreenInformation.SelectedRecipientCountry = us;
            screen.ScreenInformation.SelectedShipmentType = PriraVik.Rating.BusinessObjects.Enums.ShipmentType.LTL_Freight;

            screen.ScreenInformation.SelectedServiceType = ServiceType.PriraVikFreightPriority;

            Assert.Equal(PackageTypes.YourPackaging, Assert.Single(screen.ScreenCollections.PackageTypes));
        }

        /// <summary>
        /// Picking LTL freight shows the LTL fields and freight class, and the quote sends the
        /// package rows as LTL line items.
        /// </summary>
        [Fact]
        public void AnLtlFreightPickShowsTheLtlFieldsAndQuotesLtlLineItems()
        {
            var engine = new RateFromShippingTests.Engine();
            engine.Replies.Add(RateFromShippingTests.Reply(ServiceType.PriraVikFreightPriority, 210m, 250m, new DateTime(2024, 5, 6)));
            var screen = Screen(new UnityContainer(), engine);
            var us = new Country { Code = "US", Name = "United States" };
            screen.ScreenInformation.SelectedSenderCountry = us;
            screen.ScreenInformation.SelectedRecipientCountry = us;
            screen.ScreenInformation.RecipientZip = "10001";
            screen.ScreenInformation.SelectedShipmentType = PriraVik.Rating.BusinessObjects.Enums.ShipmentType.LTL_Freight;
            Assert.Contains(ServiceType.PriraVikFreightPriority, screen.ScreenCollections.ServiceTypes);
            screen.ScreenInformation.SelectedServiceType = ServiceType.PriraVikFreightPriority;
            screen.Packages[0].NumberOfPackages = 2;
            screen.Packages[0].Weight = 300m;
            screen.Packages[0].SelectedFreightClass = LTLNMFCClassType.CLASS_070;

            Assert.True(screen.LTLFreightVisible && screen.LTLFreightClassVisible);
            screen.QuoteCommandExecute(null).Wait();

            Assert.Equal(2, engine.Asked.LTL.LineItems.Count);
            Assert.All(engine.Asked.LTL.LineItems, l => Assert.Equal(LTLNMFCClassType.CLASS_070, l.NMFCClass));
        }

        /// <summary>
        /// Picking the freight box gives its pallet setup and freight services, sends it as an LTL
        /// line item and shows the freight-box replies (unit rates) the engine returns.
        /// </summary>
        [Fact]
        public void AFreightBoxPickGetsItsSetupAndAFreightBoxQuote()
        {
            var engine = new RateFromShippingTests.Engine();
            var unitRate = RateFromShippingTests.Reply(ServiceType.PriraVikFreightPriority, 180m, 200m, new DateTime(2024, 5, 6));
            unitRate.Charges.NetCharge.RateScale = "Unit Rates Applied";
            engine.Replies.Add(unitRate);
            var c = new UnityContainer();
            var screen = Screen(c, engine);
            RateAllPopupViewModel popup = null;
            c.Resolve<IEventAggregator>().GetEvent<OpenPopupWindow>().Subscribe(vm => popup = vm as RateAllPopupViewModel, true);
            var us = new Country { Code = "US", Name = "United States" };
            screen.ScreenInformation.SelectedSenderCountry = us;
            screen.ScreenInformation.SelectedRecipientCountry = us;
            screen.ScreenInformation.RecipientZip = "10001";
            screen.ScreenInformation.SelectedShipmentType = PriraVik.Rating.BusinessObjects.Enums.ShipmentType.Freight_Box;
            Assert.Contains(ServiceType.PriraVikFreightPriority, screen.ScreenCollections.ServiceTypes);
            screen.ScreenInformation.SelectedServiceType = ServiceType.PriraVikFreightPriority;
            screen.Packages[0].NumberOfPackages = 1;
            screen.Packages[0].Weight = 500m;

            Assert.True(screen.LTLFreightVisible);
            screen.QuoteCommandExecute(null).Wait();

            LTLLineItem pallet = Assert.Single(engine.Asked.LTL.LineItems);
            Assert.Equal(LTLPackaging.PRIRAVIK_FREIGHT_BOX, pallet.Packaging);
            Assert.Equal(new[] { 48, 40, 38 }, new[] { (int)pallet.Dimensions.Length, (int)pallet.Dimensions.Width, (int)pallet.Dimensions.Height });
            Assert.True(SpinWait.SpinUntil(() => popup != null, TimeSpan.FromSeconds(30)));
            Assert.Equal("Freight Box Rate", popup.lblRateAllGroupHeader);
            Assert.Same(unitRate, popup.Items.Single(i => i.Reply != null).Reply);
        }

        /// <summary>
        /// A fresh small-package screen offers the small-package services, and the one picked is
        /// quoted.
        /// </summary>
        [Fact]
        public void ASmallPackageScreenOffersItsServicesAndQuotesThePickedOne()
        {
            var engine = new RateFromShippingTests.Engine();
            engine.Replies.Add(RateFromShippingTests.Reply(ServiceType.StandardOvernight, 30m, 35m, new DateTime(2024, 5, 3)));
            var screen = Screen(new UnityContainer(), engine);
            var us = new Country { Code = "US", Name = "United States" };
            screen.ScreenInformation.SelectedSenderCountry = us;
            screen.ScreenInformation.SelectedRecipientCountry = us;
            screen.ScreenInformation.RecipientZip = "10001";
            screen.ScreenInformation.SelectedShipmentType = PriraVik.Rating.BusinessObjects.Enums.ShipmentType.Package;
            screen.Packages[0].Weight = 4.5m;

            Assert.Contains(ServiceType.StandardOvernight, screen.ScreenCollections.ServiceTypes);
            Assert.DoesNotContain(ServiceType.OneDayFreight, screen.ScreenCollections.ServiceTypes);
            screen.ScreenInformation.SelectedServiceType = ServiceType.StandardOvernight;
            screen.QuoteCommandExecute(null).Wait();

            Assert.Equal(ServiceType.StandardOvernight, engine.Asked.Service);
        }

        /// <summary>
        /// A GB-to-GB screen (a lane outside US, CA, MX and BR) offers the lane's services, and
        /// the one picked is quoted.
        /// </summary>
        [Fact]
        public void AGbToGbScreenOffersItsServicesAndQuotesOne()
        {
            var engine = new RateFromShippingTests.Engine();
            engine.Replies.Add(RateFromShippingTests.Reply(ServiceType.NextDayEndOfDay, 20m, 25m, new DateTime(2024, 5, 3)));
            var screen = Screen(new UnityContainer(), engine);
            var gb = new Country { Code = "GB", Name = "United Kingdom" };
            screen.ScreenInformation.SelectedSenderCountry = gb;
            screen.ScreenInformation.SelectedRecipientCountry = gb;
            screen.ScreenInformation.RecipientZip = "SW1A 1AA";
            screen.Packages[0].Weight = 4.5m;

            Assert.True(SpinWait.SpinUntil(() => screen.ScreenCollections.ServiceTypes.Contains(ServiceType.NextDayEndOfDay), TimeSpan.FromSeconds(30)));
            screen.ScreenInformation.SelectedServiceType = ServiceType.NextDayEndOfDay;
            screen.QuoteCommandExecute(null).Wait();

            Assert.Equal(ServiceType.NextDayEndOfDay, engine.Asked.Service);
        }

        /// <summary>
        /// A percentage handling charge set on the screen keeps the engine's reply and adds its
        /// share of the total charge.
        /// </summary>
        [Fact]
        public void APercentageHandlingChargeKeepsTheReplyAndAddsTheCharge()
        {
            var engine = new RateFromShippingTests.Engine();
            var reply = RateFromShippingTests.Reply(ServiceType.PriorityOvernight, 40m, 50m, new DateTime(2024, 5, 3));
            engine.Replies.Add(reply);
            var c = new UnityContainer();
            var screen = Screen(c, engine);
            var events = c.Resolve<IEventAggregator>();
            RateAllPopupViewModel popup = null;
            events.GetEvent<OpenPopupWindow>().Subscribe(vm => popup = vm as RateAllPopupViewModel, true);
            var us = new Country { Code = "US", Name = "United States" };
            screen.ScreenInformation.SelectedSenderCountry = us;
            screen.ScreenInformation.SelectedRecipientCountry = us;
            screen.ScreenInformation.RecipientZip = "10001";
            screen.ScreenInformation.SelectedServiceType = ServiceType.PriorityOvernight;
            screen.Packages[0].Weight = 4.5m;
            // What the handling charge popup's OK publishes.
            events.GetEvent<PriraVik.Desktop.Rating.Events.UpdateHandlingChargeEvent>().Publish(new PriraVik.Rating.BusinessObjects.Models.HandlingCharge { HandlingChargeType1 = HandlingChargeType.Percentage_Of_Total_Charge, HandlingChargeAmount1 = 10m });

            screen.QuoteCommandExecute(null).Wait();

            Assert.True(SpinWait.SpinUntil(() => popup != null, TimeSpan.FromSeconds(30)));
            var line = popup.Items.Single(i => i.Reply != null);
            Assert.Same(reply, line.Reply);
            Assert.Equal(4m, line.Charges.NetCharge.TotalCustomerHandlingCharge);
        }

        /// <summary>A commodity added on the Commodities tab goes out in 026's rate request.</summary>
        [Fact]
        public void ACommodityOnTheTabReachesTheRateRequest()
        {
            var engine = new RateFromShippingTests.Engine();
            engine.Replies.Add(RateFromShippingTests.Reply(ServiceType.PriraVikInternationalPriority, 80m, 90m, new DateTime(2024, 5, 3)));
            var screen = Screen(new UnityContainer(), engine);
            screen.ScreenInformation.SelectedSenderCountry = new Country { Code = "US", Name = "United States" };
            screen.ScreenInformation.SelectedRecipientCountry = new Country { Code = "CA", Name = "Canada" };
            screen.ScreenInformation.RecipientZip = "K1A0B1";
            screen.ScreenInformation.SelectedServiceType = ServiceType.PriraVikInternationalPriority;
            screen.Packages[0].Weight = 4.5m;
            Assert.True(SpinWait.SpinUntil(() => screen.TabCommoditiesEnabled, TimeSpan.FromSeconds(30)));
            screen.TabCommoditesSelected = true;
            screen.SelectedCommodityCode = "widget";
            screen.CurrentCommodity.Country = new Country { Code = "US", Name = "United States" };
            screen.CurrentCommodity.Description = "Steel widget";
            screen.CurrentCommodity.UnitOfMeasure = UnitOfMeasure.DOZ;
            screen.CurrentCommodity.UnitValue = 2.5m;
            screen.CommodityAddCommand.Execute(null);

            screen.QuoteCommandExecute(null).Wait();

            var account = new WebServicesAccount { AccountNumber = "123456789", Meter = "998877", UserKey = "key", UserPassword = "pw" };
            var request = new PriraVik.Rating.WebServices.WebServicesRateRequestBuilder().CreateRateRequest(account, engine.Asked);
            Assert.Equal("Steel widget", Assert.Single(request.RequestedShipment.CustomsClearanceDetail.Commodities).Description);
        }

        /// <summary>
        /// A rate loaded through Link (Rating Import) on the screen's default rating type fills the
        /// package row with its special services, and the quote sends it.
        /// </summary>
        [Fact]
        public void ALoadedRateFillsThePackageRowTheQuoteSends()
        {
            var engine = new RateFromShippingTests.Engine();
            engine.Replies.Add(RateFromShippingTests.Reply(ServiceType.PriorityOvernight, 41.5m, 52m, new DateTime(2024, 5, 3)));
            var c = new UnityContainer();
            c.RegisterType<IIntegrationInteractionService, IntegationInteractionService>();
            var screen = Screen(c, engine);
            var us = new Country { Code = "US", Name = "United States" };
            screen.ScreenInformation.SelectedSenderCountry = us;
            screen.ScreenInformation.SelectedRecipientCountry = us;
            var rate = new PriraVik.Rating.BusinessObjects.Models.ShipmentLite { ServiceType = ServiceType.PriorityOvernight, PackageType = PackageTypes.YourPackaging };
            rate.Recipient.Zip = "10001";
            rate.Recipient.City = "New York";
            rate.Recipient.State = "NY";
            var package = new PriraVik.Rating.BusinessObjects.Models.PackageLite { NumberOfPackages = 3, Weight = 7 };
            package.SpecialServices.IsDryIce = true;
            rate.Packages.Add(package);

            c.Resolve<IEventAggregator>().GetEvent<IntegrationWizardObjectLoadedEvent>().Publish(new IntegrationWizardObjectLoadedEventPayload { IntegrationGUID = "RatingCreate-46D4-BB38-415EFC6D4828", MappedItems = new List<object> { rate } });
            screen.QuoteCommandExecute(null).Wait();

            Package row = Assert.Single(engine.Asked.Packages);
            Assert.Equal(3, row.NumberOfPackages);
            Assert.Equal(7, row.Weight);
            Assert.True(row.SpecialServices.DryIce.IsEnabled);
        }

        /// <summary>
        /// The freight spot quote asks for its licence agreement until the user accepts it; once
        /// accepted on this machine, Quote goes on to the quote.
        /// </summary>
        [Fact]
        public void FreightSpotQuoteAsksForItsAgreementUntilTheUserAcceptsIt()
        {
            LocalDatabase.Create();
            IUnityContainer c = LocalDatabase.Container();
            c.RegisterType<ISettingsProvider, PriraVik.Data.SQLProvider.SettingsProvider>();
            c.RegisterType<IAcceptEULAPopupView, EulaView>();
            var screen = Screen(c, new RateFromShippingTests.Engine());
            var agreements = new List<AcceptEULAPopupViewModel>();
            c.Resolve<IEventAggregator>().GetEvent<OpenPopupWindow>().Subscribe(vm => { if (vm is AcceptEULAPopupViewModel) agreements.Add((AcceptEULAPopupViewModel)vm); }, true);

            screen.QuoteFSQCommand.Execute(null);
            Assert.Single(agreements).AcceptCommand.Execute(null);
            screen.QuoteFSQCommand.Execute(null);

            Assert.Single(agreements);
        }

        /// <summary>
        /// A commodity added with "Save to database" is stored under the ID typed in the ID box,
        /// and choosing that ID again loads it into the form.
        /// </summary>
        [Fact]
        public void ACommoditySavedUnderItsIdIsLoadedWhenThatIdIsChosen()
        {
            var c = new UnityContainer();
            Commodity saved = null;
            c.RegisterInstance(Stand<ICommodityProvider>.Of(m => { if (m.MethodName == "Insert") saved = (Commodity)m.Args[0]; return null; }));
            var screen = Screen(c, new RateFromShippingTests.Engine());
            // An international shipment enables the Commodities tab; typing an ID there starts the form.
            screen.ScreenInformation.SelectedRecipientCountry = new Country { Code = "CA", Name = "Canada" };
            Assert.True(SpinWait.SpinUntil(() => screen.TabCommoditiesEnabled, TimeSpan.FromSeconds(30)));
            screen.TabCommoditesSelected = true;
            screen.SelectedCommodityCode = "widget";
            screen.CurrentCommodity.Country = new Country { Code = "US", Name = "United States" };
            screen.CurrentCommodity.Description = "Steel widget";
            screen.CurrentCommodity.UnitOfMeasure = UnitOfMeasure.DOZ;
            screen.CurrentCommodity.UnitValue = 2.5m;
            screen.AddCommodityToDatabase = true;

            screen.CommodityAddCommand.Execute(null);

            // The background add counts the item before it stores it: wait for the item itself.
            Assert.True(SpinWait.SpinUntil(() => screen.Commodities.Count == 1 && screen.Commodities[0] != null, TimeSpan.FromSeconds(30)));
            Assert.Equal("widget", saved.ID);
            Assert.Equal("Steel widget", saved.Description);
            Assert.True(string.IsNullOrEmpty(screen.CurrentCommodity.Description));
            screen.SelectedCommodityCode = "widget";
            Assert.Equal("Steel widget", screen.CurrentCommodity.Description);
        }
    }
}

using System;
using System.Linq;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Desktop.Rating.Models;
using PriraVik.Desktop.Rating.Services;
using PriraVik.Desktop.Rating.ViewModels;
using PriraVik.Desktop.Rating.Views;
using PriraVik.Rating.BusinessObjects.Enums;
using Unity;
using Xunit;
using IDispatcher = PriraVik.Desktop.Rating.Utilities.IDispatcher;
using Message = PriraVik.Client.Infrastructure.Message;

namespace PriraVik.Tests.Rating021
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

        [Fact]
        public void QuoteRatesTheShipmentTheScreenFieldsHold()
        {
            var engine = new RateFromShippingTests.Engine();
            engine.Replies.Add(RateFromShippingTests.Reply(ServiceType.PriorityOvernight, 41.5m, 52m, new DateTime(2024, 5, 3)));
            var c = new UnityContainer();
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
            Message shown = null;
            RateAllPopupViewModel popup = null;
            var opened = new ManualResetEventSlim();
            events.GetEvent<DisplayMessageEvent>().Subscribe(m => { shown = m; opened.Set(); }, true);
            events.GetEvent<OpenPopupWindow>().Subscribe(vm => { popup = vm as RateAllPopupViewModel; opened.Set(); }, true);

            // The screen fills the sender from the current sender once it has loaded.
            Assert.True(SpinWait.SpinUntil(() => screen.ScreenInformation.SenderZip == "38017", TimeSpan.FromSeconds(30)));

            // What the screen's fields write.
            screen.ScreenInformation.SelectedRatingType = RatingType.Rating;
            var us = new Country { Code = "US", Name = "United States" };
            screen.ScreenInformation.SelectedSenderCountry = us;
            screen.ScreenInformation.SelectedRecipientCountry = us;
            screen.ScreenInformation.RecipientZip = "10001-1234";
            screen.ScreenInformation.SelectedServiceType = ServiceType.PriorityOvernight;
            screen.ScreenInformation.SelectedPackageType = PackageTypes.YourPackaging;
            screen.Packages[0].NumberOfPackages = 2;
            screen.Packages[0].Weight = 4.5m;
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
    }
}

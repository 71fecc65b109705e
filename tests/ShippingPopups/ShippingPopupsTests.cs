using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Shipping.Events;
using PriraVik.Desktop.Shipping.ViewModels;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;

namespace PriraVik.Tests.ShippingPopups
{
    /// <summary>
    /// The IPD dashboard's delete, when the shipping engine fails while deleting.
    /// </summary>
    public class IPDDashBoardDeleteTests
    {
        [Fact]
        public void Delete_EngineThrows_ShowsErrorAndKeepsShipmentOpen()
        {
            var events = new EventAggregator();
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(events);
            var updated = new List<IPD>();
            c.RegisterInstance(Stand<IIPDProvider>.Of(m =>
            {
                if (m.MethodName == "Update") updated.Add((IPD)m.Args[0]);
                return m.MethodName == "Get" ? new List<IPD>() : null;
            }));
            var engine = Stand<IShippingEngine>.Of(m =>
            {
                if (m.MethodName == "DeleteIPDShipment") throw new InvalidOperationException("Network down");
                return null;
            });
            c.RegisterInstance(Stand<ITransactionStore>.Of(m => m.MethodName == "ResolveTransacationProvider" ? engine : null));
            c.RegisterInstance(Stand<ICurrentSender>.Of());
            events.GetEvent<ShowDialogBox>().Subscribe(b => events.GetEvent<DialogBoxEvent>().Publish(new DialogBoxPayload { MessageBoxID = b.MessageBoxID, Status = DialogBoxStatus.Yes }), true);
            var messages = new List<string>();
            var done = new ManualResetEventSlim();
            events.GetEvent<DisplayMessageEvent>().Subscribe(m => { messages.Add(m.MessageContents); done.Set(); }, true);
            var vm = new IPDDashBoardViewModel(null, events, c, null, null);
            var ipd = new IPD { TrackingNumber = "794600000010" };

            vm.DeleteCommand.Execute(ipd);

            // Without the error check the failed delete counts as done and the row is saved as Deleted.
            Assert.True(SpinWait.SpinUntil(() => done.IsSet || updated.Count > 0, 20000));
            Assert.Contains(messages, m => m.Contains("Network down"));
            Assert.Empty(updated);
            Assert.Equal(ShipmentStatus.Open, ipd.Status);
        }
    }

    /// <summary>
    /// The COD popup, when the remittance address is taken from a sender of another country.
    /// </summary>
    public class CODRemittanceCountryTests
    {
        [Fact]
        public void SenderFromCanada_ClosePublishesItsCountry()
        {
            var events = new EventAggregator();
            var vm = new CODViewModel(null, events, new UnityContainer(), null, null);
            vm.States = new List<State>();
            vm.Countries = new List<Country> { new Country("CA", "Canada", true), new Country("US", "United States", true) };
            vm.COD = new PriraVik.Desktop.Shipping.Models.COD();
            vm.Senders = new List<Sender> { new Sender { DatabaseID = 1, Name = "Toronto", Address1 = "1 Bay St", City = "Toronto", PostalCode = "M5J2N8", Country = "CA" } };
            PriraVik.BusinessObjects.Shipping.COD published = null;
            events.GetEvent<UpdateCODEvent>().Subscribe(k => published = k, true);

            vm.SelectedSender = vm.Senders[1];
            vm.CloseCommand.Execute(null);

            Assert.Equal("Toronto", published.RemittanceAddress.City);
            Assert.Equal("CA", published.RemittanceAddress.CountryCode);
        }
    }
}

using System;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Shipping.ViewModels;
using PriraVik.Shipping.Integration;
using Unity;
using Xunit;

namespace PriraVik.Tests.DesktopShipping
{
    /// <summary>
    /// The shipping screen's address book commands: the search they ask the shell for, and the
    /// address the search sends back, in an application domain of their own for the reason given
    /// in ShippingViewModelTests.
    /// </summary>
    public class ShippingAddressCommandsTests
    {
        private static Runner _runner;

        public sealed class Runner : MarshalByRefObject
        {
            public override object InitializeLifetimeService() { return null; }

            public void Run(string method)
            {
                try { typeof(ShippingAddressCommandsTests).GetMethod(method).Invoke(null, null); }
                catch (System.Reflection.TargetInvocationException e)
                {
                    throw new InvalidOperationException(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
                }
            }
        }

        private static void InOwnDomain(string test)
        {
            if (_runner == null)
            {
                AppDomain domain = AppDomain.CreateDomain("DesktopShippingAddresses", null, AppDomain.CurrentDomain.SetupInformation);
                _runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
            }
            _runner.Run(test + "_Run");
        }

        [Fact]
        public void AddressBook_SearchAnswerFillsTheFormThatAsked() { InOwnDomain("AddressBook_SearchAnswerFillsTheFormThatAsked"); }

        public static void AddressBook_SearchAnswerFillsTheFormThatAsked_Run()
        {
            var events = new EventAggregator();
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(events);
            c.RegisterType<IProfileSettingsService, ProfileSettingsService>();
            c.RegisterType<IShippingIntegrationInteractions, ShippingIntegrationInteractions>();
            c.RegisterType<PriraVik.Client.Infrastructure.Integration.ISelectedIntegration, PriraVik.Client.Infrastructure.Integration.SelectedIntegration>();
            c.RegisterInstance<IScaleGeneralSettings>(new ScaleGeneralSettings { ScalePollTimeInSeconds = 30 });
            var vm = new ShippingViewModel(null, events, c, null, null);
            var asked = new List<AddressBookSearchFormPayload>();
            events.GetEvent<AddressBookDisplaySearchForm>().Subscribe(p => asked.Add(p), true);

            vm.AddressBookCommand.Execute("AC");
            vm.AddressBookReturnsCommand.Execute(null);

            Assert.Equal(2, asked.Count);
            Assert.Equal("AC", asked[0].SearchValue);
            Assert.NotEqual(asked[0].ScreenID, asked[1].ScreenID);
            var item = new AddressBookItem { ID = "ACME" };
            item.Address.Company = "Acme";
            item.Address.City = "Memphis";
            item.Address.Country = "US";
            events.GetEvent<AddressBookSendAddressToScreen>().Publish(new AddressBookSearchSendToScreenPayload { ModuleGUID = asked[1].ModuleGUID, ScreenID = asked[1].ScreenID, Address = item });
            Assert.Equal("Acme", vm.ReturnItem.Sender.CompanyName);
            Assert.NotEqual("Acme", vm.Recipient.CompanyName);
            events.GetEvent<AddressBookSendAddressToScreen>().Publish(new AddressBookSearchSendToScreenPayload { ModuleGUID = asked[0].ModuleGUID, ScreenID = asked[0].ScreenID, Address = item });
            Assert.Equal("Memphis", vm.Recipient.City);

            // The integration switch turns the address book off, and back on.
            vm.IntegrationAddressBookCommand.Execute(null);
            Assert.True(vm.IntegrationVisible);
            Assert.False(vm.AddressBookVisible);
            vm.IntegrationAddressBookCommand.Execute(null);
            Assert.True(vm.AddressBookVisible);
        }
    }
}

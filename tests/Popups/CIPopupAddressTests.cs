using System.Collections.Generic;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PELVAVIO.Shipping.GUI.ViewModels;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.BusinessObjects.PELVAVIO;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using PriraVik.Tests.Data;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;
using AddressBookProvider = PriraVik.Data.SQLProvider.AddressBookProvider;
using AddressBookItem = PriraVik.BusinessObjects.AddressBookItem;

namespace PriraVik.Tests.Popups
{
    /// <summary>
    /// 052's commercial invoice fills its sender from the address book entry whose ID the
    /// profile's "CCI Sender ID" holds.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class CIPopupAddressTests
    {
        class View : global::PELVAVIO.Shipping.GUI.Views.ICIPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        [Fact]
        public void TheProfilesSenderIDFindsItsAddressBookEntry()
        {
            LocalDatabase.Create();
            IUnityContainer c = LocalDatabase.Container();
            var sender = new AddressBookItem { ID = "HQ", PELVAVIOAddressType = PELVAVIOAddressTypes.Sender };
            sender.Address.Company = "Acme";
            sender.Address.Address1 = "1 High St";
            sender.Address.City = "London";
            sender.Address.Country = "GB";
            c.Resolve<AddressBookProvider>().Import(sender, null, null);
            c.RegisterType<IAdddressBookProvider2, AddressBookProvider>();
            c.RegisterInstance<global::PELVAVIO.Shipping.GUI.Views.ICIPopupView>(new View());
            c.RegisterInstance(Stand<IDispatcher>.Of());
            c.RegisterInstance(Stand<ITNTShip>.Of());
            c.RegisterInstance(Stand<ICurrencyProvider>.Of(m => new List<CountryCurrency>()));
            var messages = new List<object>();
            c.RegisterInstance(Stand<IApplicationCommands>.Of(m => { messages.Add(m.GetArg(1)); return null; }));
            c.RegisterInstance(Stand<IProfileSettingsService>.Of(m => m.MethodName == "ProfileItemEnabled" ? (object)((string)m.GetArg(0) == "CCISenderID-73E6-4B14-816-6A3B7") : "HQ"));
            var popup = c.Resolve<CIPopupViewModel>();

            popup.CCIEnabled = true;
            popup.ClearCommand.Execute(null);

            Assert.Empty(messages);
            Assert.Equal("Acme", popup.CCIShipment.Sender.CompanyName);
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Databases.Models;
using PriraVik.Desktop.Databases.ViewModels;
using PriraVik.Desktop.Databases.Views;
using PriraVik.Tests.Data;
using Unity;
using Xunit;
using AddressBookProvider = PriraVik.Data.SQLProvider.AddressBookProvider;
using CommodityProvider = PriraVik.Data.SQLProvider.CommodityProvider;
using SenderProvider = PriraVik.Data.SQLProvider.SenderProvider;

namespace PriraVik.Tests.Databases
{
    /// <summary>
    /// The Databases module's address book, sender and commodity screens over 006's providers (the
    /// classes 006 registers for these interfaces) on a local database file. The views are WPF
    /// controls, so each view model gets a plain view that only holds it.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class DatabasesScreenTests
    {
        private class PlainView : IAddressBookView, IEditSenderPopupView, ISenderView, ISelectGroupAddressesPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        private static IUnityContainer Container()
        {
            LocalDatabase.Create();
            var container = LocalDatabase.Container();
            container.RegisterType<IAddressBookProvider, AddressBookProvider>();
            container.RegisterType<ISenderProvider, SenderProvider>();
            container.RegisterType<ICommodityProvider, CommodityProvider>();
            return container;
        }

        private static AddressBookItem Address(string id, string company)
        {
            var item = new AddressBookItem { ID = id, AccountNumber = "123456789" };
            item.Address.Company = company;
            item.Address.Address1 = "1 Main St";
            item.Address.City = "Memphis";
            item.Address.State = "TN";
            item.Address.PostalCode = "38116";
            item.Address.Country = "US";
            return item;
        }

        [Fact]
        public void AddressBookListsAndSearchesTheGlobalBook()
        {
            var container = Container();
            // Imported: an interactive insert ends by publishing through the WPF dispatcher.
            var book = container.Resolve<AddressBookProvider>();
            book.Import(Address("acme1", "Acme Tools"), null, null);
            book.Import(Address("bolt1", "Bolt Supply"), null, null);

            var vm = new AddressBookViewModel(new PlainView(), container.Resolve<Microsoft.Practices.Prism.Events.IEventAggregator>(), container,
                container.Resolve<PriraVik.Client.Infrastructure.Adapters.Logging.ILogger>(), container.Resolve<PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions>());
            Assert.Equal("All Addresses", vm.SelectedSecuredList.Name);
            Assert.Equal(new[] { "ACME1", "BOLT1" }, vm.Addresses.Select(k => k.Address.ID).OrderBy(k => k));

            vm.SearchType = PriraVik.Desktop.Databases.Models.AddressSearchType.Company;
            vm.SearchQualifier = PriraVik.Desktop.Databases.Models.SearchQualifier.StartsWith;
            vm.SearchValue = "bolt";
            vm.SearchCommand.Execute(null);
            Assert.Equal("BOLT1", vm.Addresses.Single().Address.ID);

            vm.SearchQualifier = PriraVik.Desktop.Databases.Models.SearchQualifier.NotEqual;
            vm.SearchValue = "Bolt Supply";
            vm.SearchCommand.Execute(null);
            Assert.Equal("ACME1", vm.Addresses.Single().Address.ID);
        }

        [Fact]
        public void SenderPopupAddsEditsAndCopiesSenders()
        {
            var container = Container();
            var popup = container.Resolve<EditSenderPopupViewModel>(new Unity.Resolution.DependencyOverride<IEditSenderPopupView>(new PlainView()));
            var global = new DatabaseType { ID = -1, SelectedType = DatabaseTypes.Global };

            popup.SetSender(null, global, true);
            popup.CurrentSender.Name = "Main Dock";
            Assert.Contains("Account No.", popup.Save());
            Assert.Empty(container.Resolve<ISenderProvider>().Get(null, new List<int>(), true));

            popup.CurrentSender.AccountNumber = "510087020";
            popup.CurrentSender.Company = "Acme";
            popup.CurrentSender.Address1 = "1 Main St";
            popup.CurrentSender.City = "Memphis";
            popup.CurrentSender.State = "TN";
            popup.CurrentSender.PostalCode = "38116";
            popup.CurrentSender.PhoneNumber.PhoneNumber = "9015550100";
            Assert.Equal("", popup.Save());
            int id = popup.CurrentSender.DatabaseID.Value;

            var edit = container.Resolve<EditSenderPopupViewModel>(new Unity.Resolution.DependencyOverride<IEditSenderPopupView>(new PlainView()));
            edit.SetSender(id, global, false);
            Assert.Equal("Main Dock", edit.CurrentSender.Name);
            edit.CurrentSender.Company = "Acme Tools";
            Assert.Equal("", edit.Save());

            var copy = container.Resolve<EditSenderPopupViewModel>(new Unity.Resolution.DependencyOverride<IEditSenderPopupView>(new PlainView()));
            copy.SetSender(id, global, true);
            copy.CurrentSender.Name = "Second Dock";
            Assert.Equal("", copy.Save());

            var senders = container.Resolve<ISenderProvider>();
            Assert.Equal("Acme Tools", senders.Get(id).Company);
            Assert.Equal(new[] { "Main Dock", "Second Dock" }, senders.Get(null, new List<int>(), true).Select(k => k.Name).OrderBy(k => k));

            senders.Delete(id);
            Assert.Equal("Second Dock", senders.Get(null, new List<int>(), true).Single().Name);
        }

        [Fact]
        public void CommoditiesAreAddedUpdatedFoundAndDeleted()
        {
            var commodities = Container().Resolve<ICommodityProvider>();
            var c = new Commodity { ID = "widget", Description = "Steel widget", HarmonizedCode = "7318", NumberOfUnits = 2, CountryOfManufacture = "US" };
            int id = commodities.Insert(c, null, 5);
            c = commodities.Get(id);
            c.Description = "Brass widget";
            commodities.Update(c);

            var found = commodities.Get(null, new List<int> { 5 }, false).Single();
            Assert.Equal("Brass widget", found.Description);
            Assert.Empty(commodities.Get(null, new List<int> { 6 }, false));

            commodities.Delete(id);
            Assert.Empty(commodities.Get(null, new List<int> { 5 }, true));
        }

        [Fact]
        public void SendersListShowsASenderTheAddPopupSaves()
        {
            var container = Container();
            container.RegisterType<IFSMSServerProvider, PriraVik.Data.SQLProvider.FSMSServerProvider>();
            container.RegisterType<IWebServiceAccountProvider, PriraVik.Data.SQLProvider.WebServicesAccountProvider>();
            var list = container.Resolve<SenderViewModel>(new Unity.Resolution.DependencyOverride<ISenderView>(new PlainView()));
            for (int i = 0; i < 100 && list.LoadingDatabase; i++) System.Threading.Thread.Sleep(50);
            Assert.Empty(list.Items);

            var popup = container.Resolve<EditSenderPopupViewModel>(new Unity.Resolution.DependencyOverride<IEditSenderPopupView>(new PlainView()));
            popup.SetSender(null, list.SelectedSecuredList, true);
            popup.CurrentSender.Name = "Main Dock";
            popup.CurrentSender.AccountNumber = "510087020";
            popup.CurrentSender.Company = "Acme";
            popup.CurrentSender.Address1 = "1 Main St";
            popup.CurrentSender.City = "Memphis";
            popup.CurrentSender.State = "TN";
            popup.CurrentSender.PostalCode = "38116";
            popup.CurrentSender.PhoneNumber.PhoneNumber = "9015550100";
            popup.SaveCommand.Execute(null);

            for (int i = 0; i < 100 && list.Items.Count == 0; i++) System.Threading.Thread.Sleep(50);
            Assert.Equal("Main Dock", ((Sender)list.Items.Single().Item).Name);
        }

        [Fact]
        public void GroupPopupAddsTheFoundAddressAndRemovesTheGroupMember()
        {
            var container = Container();
            container.RegisterType<ISharedAddressBook, SharedAddressBook>();
            container.RegisterType<PriraVik.Client.Infrastructure.Services.IDispatcher, PriraVik.Client.Infrastructure.Services.ToolboxDispatcher>();
            var popup = container.Resolve<SelectGroupAddressesPopupViewModel>(new Unity.Resolution.DependencyOverride<ISelectGroupAddressesPopupView>(new PlainView()));
            AddressBookItem acme = Address("acme1", "Acme Tools"), bolt = Address("bolt1", "Bolt Supply");
            acme.DatabaseID = 1;
            bolt.DatabaseID = 2;

            // Add gets the selected search result, Remove the selected group member.
            foreach (var found in new[] { acme, bolt, acme }) popup.AddCommand.Execute(found);
            popup.RemoveCommand.Execute(popup.GroupAddresses[0]);

            Assert.Equal("bolt1", popup.GroupAddresses.Single().ID);
        }
    }
}

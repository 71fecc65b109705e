using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Databases.Models;
using PriraVik.Desktop.Databases.ViewModels;
using PriraVik.Desktop.Databases.Views;
using PriraVik.Tests.Data;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;
using AddressBookProvider = PriraVik.Data.SQLProvider.AddressBookProvider;

namespace PriraVik.Tests.Addresses
{
    /// <summary>
    /// 092's Address Book and the address editor it opens, over 006's providers on a local
    /// database file; the views are WPF controls, so each view model gets a plain view.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class AddressBookJobsTests
    {
        private class PlainView : IAddressBookView, IEditAddressView, IPurgeDatabasePopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        private static AddressBookViewModel Book(out IUnityContainer c, AddressVerificationSelectionReply check = null)
        {
            LocalDatabase.Create();
            c = LocalDatabase.Container();
            c.RegisterType<IAddressBookProvider, AddressBookProvider>();
            c.RegisterType<IAdddressBookProvider2, AddressBookProvider>();
            c.RegisterType<ILocationProvider, PriraVik.Data.SQLProvider.LocationProvider>();
            c.RegisterType<IExtendedData, ExtendedData>();
            c.RegisterInstance<ILocaleService>(new LocaleService());
            c.RegisterInstance(Stand<IDispatcher>.Of());
            c.RegisterInstance(Stand<ITNTInstalled>.Of());
            c.RegisterInstance(Stand<IApplicationCommands>.Of(m => m.MethodName == "get_ViewModelName_Shipping" ? typeof(PriraVik.Desktop.Shipping.ViewModels.ShippingViewModel).FullName : null));
            c.RegisterInstance(Stand<IAddressVerificationService>.Of(m => check));
            c.RegisterInstance<IEditAddressView>(new PlainView());
            c.RegisterInstance<IPurgeDatabasePopupView>(new PlainView());
            var locations = c.Resolve<ILocationProvider>();
            locations.Country_Insert(new Country { Code = "US", Name = "United States" });
            locations.State_Insert(new State { Code = "TN", Name = "Tennessee", CountryCode = "US" });
            return new AddressBookViewModel(new PlainView(), c.Resolve<IEventAggregator>(), c, c.Resolve<PriraVik.Client.Infrastructure.Adapters.Logging.ILogger>(), c.Resolve<IUserSecurityPermissions>());
        }

        private static T Opened<T>(IUnityContainer c, Action open) where T : PopupViewModelBase
        {
            T popup = null;
            c.Resolve<IEventAggregator>().GetEvent<OpenPopupWindow>().Subscribe(p => popup = (T)p, true);
            open();
            return popup;
        }

        /// <summary>The shell opens the editor, which then loads its form.</summary>
        private static EditAddressesViewModel Editor(IUnityContainer c, AddressBookViewModel book)
        {
            var editor = Opened<EditAddressesViewModel>(c, () => book.AddAddressCommand.Execute(null));
            // Loading ends by focusing the ID a second time, after the form is cleared.
            int focused = 0;
            var loaded = new ManualResetEventSlim();
            editor.PropertyChanged += (s, e) => { if (e.PropertyName == "IDFocused" && editor.IDFocused && ++focused == 2) loaded.Set(); };
            editor.WindowState = PopupWindowState.Opened;
            Assert.True(loaded.Wait(10000));
            editor.SelectedAddressType = PriraVik.Languages.Resources.DBCore.PriraVik;
            editor.ID = "acme1";
            editor.Company = "Acme Tools";
            editor.Address1 = "1 Main St";
            editor.PostalCode = "38116";
            editor.City = "Memphis";
            editor.SetState("TN");
            editor.PhoneNumber = "9015550100";
            return editor;
        }

        [Fact]
        public void AnEntryAddedThroughTheEditorTheAddressBookOpensIsSaved()
        {
            var book = Book(out IUnityContainer c);
            Editor(c, book).UpdateCommand.Execute(null);

            var saved = c.Resolve<IAddressBookProvider>().Get(AddressType.Address, null, new List<int>(), true).Single();
            Assert.Equal("ACME1", saved.ID);
            Assert.Equal("US", saved.Address.Country);
            Assert.Equal("TN", saved.Address.State);
        }

        [Fact]
        public void PurgeOfAUsersEntriesRemovesThem()
        {
            var book = Book(out IUnityContainer c);
            var user = c.Resolve<IUser>();
            user.IsAuthenticated = true;
            user.UserId = 7;
            user.UserName = "ann";
            var provider = c.Resolve<AddressBookProvider>();
            foreach (var owner in new int?[] { 7, null })
            {
                var item = new AddressBookItem { ID = owner == null ? "bolt1" : "acme1" };
                item.Address = new Address { Company = "Acme", Address1 = "1 Main St", City = "Memphis", State = "TN", PostalCode = "38116", Country = "US" };
                provider.Import(item, owner, null);
            }

            book.SecuredSourceList = DatabaseSecurity.PopulateUserGroupList(c);
            book.SelectedSecuredList = book.SecuredSourceList.Single(k => k.SelectedType == DatabaseTypes.User);
            var purge = Opened<PurgeDatabasePopupViewModel>(c, () => book.PurgeCommand.Execute(null));
            purge.ConfirmText = "CONFIRM";
            purge.OkayCommand.Execute(null);

            Assert.Empty(c.Resolve<IAddressBookProvider>().Get(AddressType.Address, 7, new List<int>(), false));
            Assert.Equal("BOLT1", c.Resolve<IAddressBookProvider>().Get(AddressType.Address, null, new List<int>(), true).Single().ID);
        }

        [Fact]
        public void AResidentialCheckResultSetsTheAddressResidential()
        {
            // The checker's answer as 036 gives it for a residential suggestion.
            var check = new AddressVerificationSelectionReply
            {
                Status = AddressVerificationSelection.Success,
                Addresses = new AddressVerificationAddress { address1 = "1 MAIN ST", city = "MEMPHIS", state = "TN", zip = "38116", country = "US", residentialStatus = ResidentialType.Residential }
            };
            var book = Book(out IUnityContainer c, check);
            var editor = Editor(c, book);

            editor.CheckAddressCommand.Execute(null);
            for (int i = 0; i < 100 && !editor.Residential; i++) Thread.Sleep(50);

            Assert.True(editor.Residential);
            Assert.Equal("1 MAIN ST", editor.Address1);
        }
    }
}

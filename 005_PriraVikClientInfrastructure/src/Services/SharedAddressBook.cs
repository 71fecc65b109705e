using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using Unity;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// The address book entries the signed-in user may use, shared by every screen that looks
    /// addresses up. The shell loads it at sign-in.
    /// </summary>
    public class SharedAddressBook : ISharedAddressBook
    {
        private readonly IUnityContainer _container;

        public SharedAddressBook(IUnityContainer container)
        {
            _container = container;
            Addresses = new ObservableCollection<AdressBookLookupItem>();
        }

        public ObservableCollection<AdressBookLookupItem> Addresses { get; private set; }

        public void LoadAddressBook(string requestor = "")
        {
            Fill(Read());
        }

        public void LoadAddressBookBackgroundWorker(string requestor = "")
        {
            List<AdressBookLookupItem> items = null;
            BackgroundWorker w = new BackgroundWorker();
            w.DoWork += (s, e) => items = Read();
            w.RunWorkerCompleted += (s, e) => { if (items != null) Fill(items); };
            w.RunWorkerAsync();
        }

        private List<AdressBookLookupItem> Read()
        {
            IUser user = _container.Resolve<IUser>();
            List<int> groups = new List<int>();
            if (user != null && user.Groups != null)
                groups.AddRange(user.Groups.Where(k => k.GroupId.HasValue).Select(k => k.GroupId.Value));
            return _container.Resolve<IAddressBookProvider>().GetAddressList(AddressType.AddressBook, user == null ? null : user.UserId, groups, true) ?? new List<AdressBookLookupItem>();
        }

        private void Fill(List<AdressBookLookupItem> items)
        {
            Addresses.Clear();
            foreach (var a in items) Addresses.Add(a);
        }
    }
}

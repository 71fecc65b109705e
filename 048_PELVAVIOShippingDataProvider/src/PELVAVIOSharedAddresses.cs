using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using PriraVik.Client.Infrastructure.Authentication;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Services;
using Unity;

namespace PELVAVIO.Shipping.DataProvider
{
    /// <summary>
    /// The PELVAVIO address book that the shipping screens share (one instance per container): the
    /// addresses of every type that the signed-in user, the user's groups and everyone may see, read
    /// through ITNTAddressesProvider.
    /// </summary>
    public class PELVAVIOSharedAddresses : ITNTSharedAddresses
    {
        private readonly IUnityContainer _container;

        public PELVAVIOSharedAddresses(IUnityContainer container)
        {
            _container = container;
            Addresses = new ObservableCollection<PELVAVIOAddressLookupItem>();
        }

        public ObservableCollection<PELVAVIOAddressLookupItem> Addresses { get; private set; }

        public void LoadAddressBook(string requestor = "")
        {
            Fill(Read());
        }

        public void LoadAddressBookBackgroundWorker(string requestor = "")
        {
            List<PELVAVIOAddressLookupItem> items = null;
            BackgroundWorker w = new BackgroundWorker();
            w.DoWork += (s, e) => items = Read();
            w.RunWorkerCompleted += (s, e) => { if (items != null) Fill(items); };
            w.RunWorkerAsync();
        }

        private List<PELVAVIOAddressLookupItem> Read()
        {
            IUser user = _container.IsRegistered<IUser>() ? _container.Resolve<IUser>() : null;
            List<int> groups = new List<int>();
            if (user != null && user.Groups != null)
                groups.AddRange(user.Groups.Where(k => k.GroupId.HasValue).Select(k => k.GroupId.Value));
            return _container.Resolve<ITNTAddressesProvider>().GetAddressList(PELVAVIOAddressTypes.NONE, user == null ? null : user.UserId, groups, true) ?? new List<PELVAVIOAddressLookupItem>();
        }

        private void Fill(List<PELVAVIOAddressLookupItem> items)
        {
            Addresses.Clear();
            foreach (var a in items) Addresses.Add(a);
        }
    }
}

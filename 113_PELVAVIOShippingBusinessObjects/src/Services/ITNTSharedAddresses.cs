/*
 * Exposes addresses as an ObservableCollection, which raises change notifications, plus two
 * loaders with an optional requestor argument.
 */
using System.Collections.ObjectModel;

namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    public interface ITNTSharedAddresses 
    {
        ObservableCollection<PELVAVIOAddressLookupItem> Addresses { get; }
        void LoadAddressBook(string requestor="");
        void LoadAddressBookBackgroundWorker(string requestor="");
    }
}

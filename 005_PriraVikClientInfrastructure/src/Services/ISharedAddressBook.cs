/*
 * Holds the shared address book as an observable collection. It loads the book either directly or
 * on a background worker, each with an optional requestor.
 */
using System.Collections.ObjectModel;
using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.Services
{
    public interface ISharedAddressBook
    {
        ObservableCollection<AdressBookLookupItem> Addresses { get; }

        void LoadAddressBook(string requestor = "");

        void LoadAddressBookBackgroundWorker(string requestor = "");
    }
}

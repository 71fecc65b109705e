/*
 * Contract for an operation that rebinds address-book items and their IDs, both held as observable
 * collections, using the string passed to RebindAddressBook.
 */
using PriraVik.BusinessObjects.Shipping;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using AddressBookItem = PELVAVIO.Shipping.BusinessObjects.AddressBookItem;
namespace PriraVik.Desktop.Rating.AsyncOperations
{
    public interface IAsyncRebindAddressBook
    {
        ObservableCollection<AddressBookItem> AddressBook { get; set; }
        ObservableCollection<string> AddressBookIDs { get; set; }


        Task RebindAddressBook(string s);
    }
}

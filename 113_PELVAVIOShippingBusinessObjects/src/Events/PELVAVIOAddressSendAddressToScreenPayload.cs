/*
 * Payload classes for the address events: one sends a single address book item to a screen, one
 * sends a collection of addresses, and one configures the address search form. Each names its
 * target through ModuleGUID and ScreenID, which start as empty strings. Every constructor fills
 * its reference-typed members, so a freshly built payload has no null string or collection; a
 * publisher can still replace them afterwards.
 */
using PriraVik.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects.Events
{
    public class PELVAVIOAddressesSearchSendToScreenPayload
    {
        public string ModuleGUID { get; set; }
        public string ScreenID { get; set; }
        public PriraVik.BusinessObjects.AddressBookItem Address { get; set; }

        public PELVAVIOAddressesSearchSendToScreenPayload()
        {
            ModuleGUID = "";
            ScreenID = "";
            // An empty AddressBookItem is created rather than leaving null, so a handler can read
            // Address before a publisher assigns one.
            this.Address = new PriraVik.BusinessObjects.AddressBookItem();
        }
    }

    public class PELVAVIOAddressesSendAllAddressesToScreenPayload
    {
        public string ModuleGUID { get; set; }
        public string ScreenID { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<Address> Addresses { get; set; }

        public PELVAVIOAddressesSendAllAddressesToScreenPayload()
        {
            ModuleGUID = "";
            ScreenID = "";
            // Starts as an empty observable collection, so publishers can add addresses directly
            // instead of assigning a new collection first.
            Addresses = new System.Collections.ObjectModel.ObservableCollection<Address>();
        }


    }

    /// <summary>
    /// Opens the address search form. By default it is an Equal search on an empty search value,
    /// and address type NONE.
    /// </summary>
    public class PELVAVIOAddressesSearchFormPayload
    {
        public string ModuleGUID { get; set; }
        public string ScreenID { get; set; }
        public SearchQualifier SearchType { get; set; }
        public string SearchValue { get; set; }
        public PELVAVIOAddressTypes AddressType { get; set; }

        public PELVAVIOAddressesSearchFormPayload()
        {
            ModuleGUID = "";
            ScreenID = "";
            this.SearchType = SearchQualifier.Equal;
            this.SearchValue = "";
            this.AddressType = PELVAVIOAddressTypes.NONE;
        }
    }
}

using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.Events
{
    /// <summary>
    /// Asks a screen to take an address chosen in the address book search. ModuleGUID and ScreenID
    /// identify the receiving screen.
    /// </summary>
    public class AddressBookSearchSendToScreenPayload
    {
        public string ModuleGUID { get; set; }
        public string ScreenID { get; set; }
        public AddressBookItem Address { get; set; }

        /// <summary>
        /// Starts with empty strings and an empty item, so receivers never get null members by
        /// default.
        /// </summary>
        public AddressBookSearchSendToScreenPayload()
        {
            ModuleGUID = "";
            ScreenID = "";
            Address = new AddressBookItem();
        }
    }

    public class AddressBookSearchFormPayload
    {
        public string ModuleGUID { get; set; }
        public string ScreenID { get; set; }
        public SearchQualifier SearchType { get; set; }
        public string SearchValue { get; set; }

        /// <summary>
        /// The default search is an Equal match on an empty value.
        /// </summary>
        public AddressBookSearchFormPayload()
        {
            ModuleGUID = "";
            ScreenID = "";
            SearchType = SearchQualifier.Equal;
            SearchValue = "";
        }
    }

    /// <summary>
    /// A screen asks the shell to open the address book search.
    /// </summary>
    public class AddressBookDisplaySearchForm : CompositePresentationEvent<AddressBookSearchFormPayload> { }

    /// <summary>
    /// The address book search sends the chosen address to the screen that asked.
    /// </summary>
    public class AddressBookSendAddressToScreen : CompositePresentationEvent<AddressBookSearchSendToScreenPayload> { }

}

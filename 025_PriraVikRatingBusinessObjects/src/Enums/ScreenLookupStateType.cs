/*
 * Two lookup sources with display texts; AddressBook is 0, so a default-initialized value is
 * AddressBook.
 */
using System.ComponentModel;

namespace PriraVik.Rating.BusinessObjects.Enums
{
    public enum ScreenLookupStateType
    {
        [Description("Address Book")]
        AddressBook = 0,

        [Description("Integration ID")]
        Integration = 1
    }
}

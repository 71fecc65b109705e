/*
 * Opens an address search form for an address type; the longer overload adds screen ID, country
 * code and three flags that default to false.
 */
using PriraVik.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    public interface ITNTAddressBookLookup
    {
        void DisplaySearchForm(PELVAVIOAddressTypes addressType);
        void DisplaySearchForm(PELVAVIOAddressTypes addressType, string screenID, string CountryCode, bool IsSenderUKNational = false, bool IsReturns = false, bool IsGroupShipment = false);
    }
}

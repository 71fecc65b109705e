using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using System.Collections.Generic;


namespace PriraVik.Client.Infrastructure.DataProviders
{
    /// <summary>
    /// Extends the address book contract with overloads that also filter by PELVAVIOAddressType; the
    /// default None keeps calls shaped like the base overloads.
    /// </summary>
    public interface IAdddressBookProvider2 : IAddressBookProvider
    {
        /// <summary>
        /// Groups defaults to null and returnGlobals to true, so a call with only type and user
        /// also returns global entries.
        /// </summary>
        List<AddressBookItem> Get(AddressType type, int? User, List<int> Groups = null, bool returnGlobals = true, PELVAVIOAddressTypes PELVAVIOAddressType = PELVAVIOAddressTypes.None);
        List<AdressBookLookupItem> GetAddressList(AddressType type, int? User, List<int> Groups = null, bool returnGlobals = true, PELVAVIOAddressTypes PELVAVIOAddressType = PELVAVIOAddressTypes.None);
        List<AddressBookItem> Get(List<AddressSearchCriteria> criteria, AddressType addressType, int? User, List<int> Groups, bool returnGlobals, PELVAVIOAddressTypes PELVAVIOAddressType = PELVAVIOAddressTypes.None);
    }
}

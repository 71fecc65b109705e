/*
 * Contract for storing and querying address book entries. Reads are scoped by address type, an
 * optional user, a list of groups, and whether global entries are wanted.
 */
using System.Collections.Generic;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;

namespace PriraVik.Client.Infrastructure.DataProviders
{
    public interface IAddressBookProvider
    {
        int Insert(AddressBookItem address, int? user, int? group);
        void Delete(int id);
        /// <summary>
        /// Groups defaults to null and returnGlobals to true, so a call giving only type and user
        /// also asks for global entries.
        /// </summary>
        List<AddressBookItem> Get(AddressType type, int? User, List<int> Groups = null, bool returnGlobals = true);
        List<AdressBookLookupItem> GetAddressList(AddressType type, int? User, List<int> Groups = null, bool returnGlobals = true);
        AddressBookItem Get(int id);
        void Update(AddressBookItem address, bool allData = false);
        List<AddressBookItem> Get(List<AddressSearchCriteria> criteria, AddressType addressType, int? User, List<int> Groups, bool returnGlobals);
    }
}

/*
 * Contract for storing and querying PELVAVIOAddressItem records by id, code, search criteria or
 * address type. Results are scoped by a nullable user, a list of groups and a flag for global
 * entries.
 */
using System.Collections.Generic;
using PELVAVIO.Shipping.BusinessObjects.Enums;
namespace PELVAVIO.Shipping.BusinessObjects.DataProviders
{
    public interface ITNTAddressesProvider
    {
        bool Importing { get; set; }

        void Delete(int id);

        List<PELVAVIOAddressItem> Get(PELVAVIOAddressTypes type, int? User, List<int> Groups = null, bool returnGlobals = true);
        PELVAVIOAddressItem Get(int id);

        PELVAVIOAddressItem Get(string code);
        List<PELVAVIOAddressItem> Get(List<AddressSearchCriteria> criteria, PELVAVIOAddressTypes addressType, int? User, List<int> Groups, bool returnGlobals);
        List<PELVAVIOAddressLookupItem> GetAddressList(PELVAVIOAddressTypes type, int? User, List<int> Groups = null, bool returnGlobals = true);

        /// <summary>
        /// Returns an int. The owning user and group are both nullable.
        /// </summary>
        int Insert(PELVAVIOAddressItem address, int? user, int? group);

        void Update(PELVAVIOAddressItem address, bool allData = false);
    }
}

/*
 * Asynchronous contract for address groups and their membership. Every call returns a
 * DatabaseMessages wrapper around its result, with string used where no data comes back.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PriraVik.BusinessObjects;


namespace PriraVik.Client.Infrastructure.DataProviders
{
    public interface IAddressGroupProvider
    {
        Task<DatabaseMessages<string>> InsertAsync(AddressGroup group, int? userID, int? groupID);

        Task<DatabaseMessages<string>> UpdateAsync(AddressGroup group);

        Task<DatabaseMessages<string>> UpdateAddressesInGroupAsync(int addressGroupID, List<int> addressBookIds);
        
        Task<DatabaseMessages<string>> DeleteAddressesInGroupAsync(int addressGroupID);

        /// <summary>
        /// Passing int? arguments selects this owner-based overload, while a plain int argument
        /// binds to DeleteAsync(int addressGroupID) below. The argument type therefore decides
        /// which rows a call targets.
        /// </summary>
        Task<DatabaseMessages<string>> DeleteAsync(int? userID, int? groupId);

        Task<DatabaseMessages<string>> DeleteAsync(int addressGroupID);

        Task<DatabaseMessages<AddressGroup>> GetAsync(int id);
        
        Task<DatabaseMessages<List<AddressBookItem>>> GetAddressesAsync(int id);

        Task<DatabaseMessages<List<AddressGroup>>> GetAsync(int? User, List<int> Groups, bool returnGlobals);

        Task<DatabaseMessages<List<AddressGroup>>> GetAsync(int? User, int? Group);
    }
}

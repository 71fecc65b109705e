/*
 * Reads and writes three lists: service offerings, blocked offerings and blocked special services,
 * each in a synchronous and a Task-based form. SaveBlocked and SaveBlockedAsync are overloaded on
 * the element type of the list, so the static type of the argument decides at compile time which
 * blocked list is written.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    public interface IServiceTypeList
    {
        List<PELVAVIOServiceOfferings> Get(); 
        void Save(List<PELVAVIOServiceOfferings> l);       
        Task<List<PELVAVIOServiceOfferings>> GetAsync();        
        Task SaveAsync(List<PELVAVIOServiceOfferings> l);
        List<PELVAVIOServiceOfferings> GetBlocked();
        void SaveBlocked(List<PELVAVIOServiceOfferings> l);
        Task<List<PELVAVIOServiceOfferings>> GetBlockedAsync();
        Task SaveBlockedAsync(List<PELVAVIOServiceOfferings> l);
        List<SpecialServiceTypes> GetBlockedSpecialServices();
        void SaveBlocked(List<SpecialServiceTypes> l);
        Task<List<SpecialServiceTypes>> GetBlockedSpecialServicesAsync();
        Task SaveBlockedAsync(List<SpecialServiceTypes> l);
    }
}

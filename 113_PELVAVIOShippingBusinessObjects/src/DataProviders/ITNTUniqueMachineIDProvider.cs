/*
 * Declares asynchronous machine-ID lookups: every ID as a list, or the single string for one
 * machine name.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects.DataProviders
{
    public interface ITNTUniqueMachineIDProvider
    {
        Task<DatabaseMessage<List<string>>> GetAllAsync();
        Task<DatabaseMessage<string>> GetAsync(string machineName);
    }
}

/*
 * Declares asynchronous lookups of machine identifier strings: every stored one as a list, or the
 * one for a given machine name.
 */
using BusinessObjects;
using BusinessObjects.Properties;
using System.Collections.Generic;
using System.Data.Common;
using System.Threading.Tasks;

namespace PELVAVIO.Shipping.BusinessObjects.DataProviders
{
    public interface ITNTUniqueMachineIDProvider
    {
        Task<DatabaseMessage<List<string>>> GetAllAsync();
        Task<DatabaseMessage<string>> GetAsync(string machineName);
    }
}

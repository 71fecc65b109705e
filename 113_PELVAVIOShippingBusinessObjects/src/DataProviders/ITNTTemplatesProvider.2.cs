/*
 * Declares asynchronous storage for TemplateItem records with DatabaseMessage results. Templates
 * are deleted all at once, by id or by name, and fetched all at once, by id, or by search criteria
 * scoped by user, groups and a globals flag. UniqueName returns a bool result for a proposed name.
 */
using BusinessObjects;
using BusinessObjects.Properties;
using System.Collections.Generic;
using System.Data.Common;
using System.Threading.Tasks;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects.DataProviders
{
    public interface ITNTTemplatesProvider
    {
        Task<DatabaseMessage<string>> DeleteAsync();
        Task<DatabaseMessage<string>> DeleteAsync(int id);
        Task<DatabaseMessage<string>> DeleteAsync(string name);
        Task<DatabaseMessage<List<TemplateItem>>> GetAsync();
        Task<DatabaseMessage<TemplateItem>> GetAsync(int id);
        Task<DatabaseMessage<List<TemplateItem>>> GetAsync(List<TemplateSearchCriteria> criteria, int? User, List<int> Groups, bool returnGlobals);
        Task<DatabaseMessage<string>> InsertAsync(TemplateItem item);
        Task<DatabaseMessage<string>> UpdateAsync(TemplateItem itemToUpdate);
        Task<DatabaseMessage<bool>> UniqueName(string name);
    }
}

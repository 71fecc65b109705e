/*
 * Declares template storage in pairs: each delete, get, insert, update and unique-name check has
 * both a Task form returning DatabaseMessage<T> and a synchronous form.
 */
using PELVAVIO.Shipping.BusinessObjects;
using System.Threading.Tasks;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using System.Collections.Generic;

namespace PELVAVIO.Shipping.BusinessObjects.DataProviders
{
    public interface ITNTTemplatesProvider
    {
        Task<DatabaseMessage<string>> DeleteAsync();
        Task<DatabaseMessage<string>> DeleteAsync(int id);
        Task<DatabaseMessage<string>> DeleteAsync(string name);
        /// <summary>
        /// The synchronous deletes return a plain string, not a DatabaseMessage.
        /// </summary>
        string Delete();
        string Delete(int id);
        string Delete(string name);
        Task<DatabaseMessage<List<TemplateItem>>> GetAsync();
        Task<DatabaseMessage<TemplateItem>> GetAsync(int id);
        /// <summary>
        /// Criteria search takes the same optional user, group list and returnGlobals filter as the
        /// shipment provider's list reads.
        /// </summary>
        Task<DatabaseMessage<List<TemplateItem>>> GetAsync(List<TemplateSearchCriteria> criteria,
            int? User, List<int> Groups, bool returnGlobals);
        List<TemplateItem> Get();
        TemplateItem Get(int id);
        List<TemplateItem> Get(List<TemplateSearchCriteria> criteria,
            int? User, List<int> Groups, bool returnGlobals);
        Task<DatabaseMessage<string>> InsertAsync(TemplateItem item);
        /// <summary>
        /// Insert and Update return an int, where their async forms return
        /// DatabaseMessage&lt;string&gt;.
        /// </summary>
        int Insert(TemplateItem item);
        Task<DatabaseMessage<string>> UpdateAsync(TemplateItem itemToUpdate);
        int Update(TemplateItem itemToUpdate);
        Task<DatabaseMessage<bool>> UniqueNameAsync(string name);
        bool UniqueName(string name);
    }
}

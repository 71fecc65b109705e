/*
 * Contract for PELVAVIOArticle storage: lookups by id, code or owner scope, insert, update, and
 * deletion either by id or by user, group and global flag.
 */
using System.Collections.Generic;

namespace PELVAVIO.Shipping.BusinessObjects.DataProviders
{
    public interface ITNTArticlesProvider
    {
        void Delete(int id);

        void Delete(int? User, int? Group, bool Global);

        PELVAVIOArticle Get(int id);

        PELVAVIOArticle Get(string code);

        List<PELVAVIOArticle> Get(int? User, List<int> Groups, bool returnGlobals);

        int Insert(PELVAVIOArticle account, int? user, int? group);

        void Update(PELVAVIOArticle account);
    }
}

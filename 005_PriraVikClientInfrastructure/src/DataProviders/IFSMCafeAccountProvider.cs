/*
 * Contract for CafeMeter accounts that also inherits IUserLoadableDatabase. Entries are inserted
 * with an optional user and group and read back by id or by scope.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Services;
using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.DataProviders
{
    public interface IFSMCafeAccountProvider : IUserLoadableDatabase
    {
        void Delete(int id);
        void Delete(int? User, int? Group, bool Global);

        CafeMeter Get(int id);

        List<CafeMeter> Get(int? User, List<int> Groups, bool returnGlobals);

        int Insert(CafeMeter account, int? user, int? group);

        void Update(CafeMeter account);

    }
}

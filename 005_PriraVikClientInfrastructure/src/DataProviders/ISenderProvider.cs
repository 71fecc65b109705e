/*
 * Contract for Sender records: an int-returning insert, an id lookup, a scoped list, and delete by
 * id or by user, group and global flag.
 */
using System.Collections.Generic;
using PriraVik.BusinessObjects;


namespace PriraVik.Client.Infrastructure.DataProviders
{
    public interface ISenderProvider
    {
        void Delete(int id);
        void Delete(int? User, int? Group, bool Global);
        Sender Get(int id);

        List<Sender> Get(int? User, List<int> Groups, bool returnGlobals);

        int Insert(Sender address, int? user, int? group);

        void Update(Sender address);
    }
}

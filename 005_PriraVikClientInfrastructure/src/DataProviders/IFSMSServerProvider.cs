/*
 * Contract for FSMSServer records: an int-returning insert, an id lookup, a list scoped by user,
 * groups and globals, and delete by id or by owner.
 */
using System.Collections.Generic;
using PriraVik.BusinessObjects;


namespace PriraVik.Client.Infrastructure.DataProviders
{
    public interface IFSMSServerProvider
    {
        void Delete(int id);
        void Delete(int? User, int? Group, bool Global);

        FSMSServer Get(int id);

        List<FSMSServer> Get(int? User, List<int> Groups, bool returnGlobals);

        int Insert(FSMSServer address, int? user, int? group);

        void Update(FSMSServer address);
    }
}

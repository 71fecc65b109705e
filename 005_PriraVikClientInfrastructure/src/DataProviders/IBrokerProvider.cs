/*
 * Contract for broker records. Insert returns an int, and entries are removed singly by id or in
 * bulk by user, group and global flag.
 */
using System.Collections.Generic;
using PriraVik.BusinessObjects;


namespace PriraVik.Client.Infrastructure.DataProviders
{
    public interface IBrokerProvider
    {
        void Delete(int id);
        void Delete(int? User, int? Group, bool Global);
        Broker Get(int id);
        List<Broker> Get(int? User, List<int> Groups, bool returnGlobals);
        int Insert(Broker address, int? user, int? group);
        void Update(Broker address);
    }
}

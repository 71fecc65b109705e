/*
 * Contract for HazardousItem records. Insert returns an int, and deletion is either by id or by
 * user, group and global flag.
 */
using System.Collections.Generic;
using PriraVik.BusinessObjects;


namespace PriraVik.Client.Infrastructure.DataProviders
{
    public interface IHazMatProvider
    {
        void Delete(int id);
        void Delete(int? User, int? Group, bool Global);
        HazardousItem Get(int id);

        List<HazardousItem> Get(int? User, List<int> Groups, bool returnGlobals);

        int Insert(HazardousItem address, int? user, int? group);

        void Update(HazardousItem address);
    }
}

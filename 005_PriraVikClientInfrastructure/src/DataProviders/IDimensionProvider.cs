/*
 * Contract for dimension items owned by an optional user or group. Insert returns nothing, and Get
 * can take a nullable id along with the scope.
 */
using System.Collections.Generic;
using PriraVik.BusinessObjects;


namespace PriraVik.Client.Infrastructure.DataProviders
{
    public interface IDimensionProvider
    {
        void Delete(int? User, int? Group, bool Global);
       void Delete(int id);
       List<DimensionItem> Get(int? User, List<int> Groups, bool returnGlobals);
        List<DimensionItem> Get(int? id, int? User, List<int> Groups, bool returnGlobals);
       void Insert(DimensionItem item, int? user, int? group);
       void Update(DimensionItem item);
    }
}

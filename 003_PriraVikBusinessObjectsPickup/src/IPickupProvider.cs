/*
 * Store for saved Pickup models keyed by integer ID; lists are filtered by a nullable user and a
 * list of group IDs, optionally with global entries, and inserts record an owning user or group.
 */
using PriraVik.BusinessObjects.Pickup.Models;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    public interface IPickupProvider
    {
        void Delete();
        void Delete(int ID);

        List<PriraVik.BusinessObjects.Pickup.Models.Pickup> Get(int? user, List<int> groups, bool returnGlobals);
        PriraVik.BusinessObjects.Pickup.Models.Pickup Get(int ID);
        void Insert(PriraVik.BusinessObjects.Pickup.Models.Pickup pickup, int? user, int? group);
        void Update(PriraVik.BusinessObjects.Pickup.Models.Pickup itemToUpdate);
    }
}

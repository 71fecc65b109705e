/*
 * Declares the data contract for pickups and their write-back records. Records are looked up by
 * numeric id or by confirmation code plus location. Reads can be scoped to a user, a set of groups
 * and global entries, and old records can be purged.
 */
using System.Collections.Generic;
using System.Data.Common;
using PriraVik.BusinessObjects.Pickup.Models;

namespace PriraVik.BusinessObjects.Pickup.DataProviders

{
    public interface IPickupProvider
    {
        /// <summary>
        /// Typed as the vendor-neutral DbConnection, so callers do not depend on a specific
        /// database driver.
        /// </summary>
        DbConnection Connection { get; }

        void Delete();
        void Delete(int ID);
        List<Models.Pickup> Get();
        Models.Pickup Get(int ID);
        List<Models.Pickup> Get(int? user, List<int> groups, bool returnGlobals);
        void Insert(Models.Pickup p, int? user, int? group);
        void Update(Models.Pickup pickup);

        /// <summary>
        /// These overloads return a DatabaseStatus describing the outcome instead of void, and
        /// identify a pickup by confirmation code and location.
        /// </summary>
        DatabaseStatus Delete(string confirmationCode, string location);
        DatabaseStatus Insert(string confirmationCode, string location, Models.Pickup pickup);
        Models.Pickup Get(string confirmationCode, string location);
        DatabaseStatus DeletePickup(int pickupID);
        void Delete(int? User, int? Group, bool Global);
        List<PickupWriteBackInformation> Get(List<PickupsSearchCriteria> criteria);
        List<PickupWriteBackInformation> Get(int? User, List<int> Groups);
        List<PickupWriteBackInformation> Get(List<PickupsSearchCriteria> criteria, int? User, List<int> Groups);
        DatabaseStatus Insert(PickupWriteBackInformation item, int? user, int? group);
        /// <summary>
        /// Takes the number of days of records to keep.
        /// </summary>
        void Purge(int NumberOfDaysToKeep);
    }
}

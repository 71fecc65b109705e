/*
 * Contract for user profiles. Insert's user and group ids default to null, and the scoped Get
 * filters by user, groups and globals.
 */
using System.Collections.Generic;
using PriraVik.BusinessObjects.UserProfile;


namespace PriraVik.Client.Infrastructure.DataProviders
{
    public interface IProfileProvider
    {
        void Delete();
        void Delete(int ID);
        List<Profile> Get();
        Profile Get(int ID);

        int Insert(Profile profile, int? userID = null, int? groupID = null);
        void Update(Profile itemToUpdate);

        List<Profile> Get(int? user, List<int> groups, bool returnGlobals);
    }
}

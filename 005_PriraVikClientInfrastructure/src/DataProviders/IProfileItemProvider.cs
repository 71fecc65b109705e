/*
 * Contract for profile items, deleted singly, per profile id or per key name, and read singly or
 * as one profile's list.
 */
using System.Collections.Generic;
using PriraVik.BusinessObjects.UserProfile;


namespace PriraVik.Client.Infrastructure.DataProviders
{
    public interface IProfileItemProvider
    {
        void Delete(int ID);

        void DeleteProfile(int id);

        void DeleteProfileKey(string keyName);

        ProfileItem Get(int ID);

        List<ProfileItem> GetProfile(int profileID);

        int Insert(ProfileItem p);
        
        void Update(ProfileItem profile);
    }
}

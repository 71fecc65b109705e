/*
 * Supplies a user profile's items, either a clean list or the list loaded for an id.
 */
using System.Collections.Generic;
using PriraVik.BusinessObjects.UserProfile;

namespace PriraVik.Client.Infrastructure.Services
{
    public interface ILoadUserProfile
    {
        List<ProfileItem> CleanProfile { get; }

        List<ProfileItem> LoadedProfile(int id);
    }
}

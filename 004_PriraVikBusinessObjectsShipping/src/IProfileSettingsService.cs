/*
 * Contract for reading profile items by ID as int, double, decimal, bool or string, and for
 * checking whether an item is set, enabled or has its behaviour enabled. SetProfileItems takes a
 * container, the current profile and an id that defaults to -1.
 */
using System.Collections.Generic;
using PriraVik.BusinessObjects.UserProfile;

using Unity;

namespace PriraVik.BusinessObjects.Shipping
{
    public interface IProfileSettingsService
    {
        List<ProfileItem> ProfileItems { get; set; }
        void SetProfileItems(IUnityContainer container, PriraVik.BusinessObjects.UserProfile.Profile currentProfile, int id = -1);
        int ProfileGetInt(string ID);
        double ProfileGetDouble(string ID);
        bool ProfileItemSet(string ID);
        string ProfileGetString(string ID);
        bool ProfileItemEnabled(string ID);
        decimal ProfileGetDecimal(string ID);
        bool ProfileGetBool(string ID);
        bool ProfileItemBehaviourEnabled(string ID);
    }
}

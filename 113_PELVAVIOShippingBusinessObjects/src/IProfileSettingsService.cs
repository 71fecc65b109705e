/*
 * Contract for profile settings. It holds a ProfileItem list, is loaded from a Unity container and
 * a Profile with an id defaulting to -1, and answers typed value and flag lookups by string ID.
 */
using PriraVik.BusinessObjects.UserProfile;
using Unity;
using System.Collections.Generic;

namespace PELVAVIO.Shipping.BusinessObjects
{
    public interface IProfileSettingsService
    {
        List<ProfileItem> ProfileItems { get; set; }

        void SetProfileItems(IUnityContainer container, Profile currentProfile, int id = -1);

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

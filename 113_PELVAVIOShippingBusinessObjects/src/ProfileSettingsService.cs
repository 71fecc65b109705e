/*
 * Keeps the profile settings for the current session as a list of ProfileItem entries and answers
 * typed reads of them by key. SetProfileItems fills the list from either a clean profile or a
 * stored one. Each getter finds the first item whose Key equals the given ID and returns its value
 * only when that item's behaviour is in use. A missing key, or a behaviour not in use, yields
 * zero, false or an empty string instead of an error.
 */
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Logging;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Authentication;

namespace PELVAVIO.Shipping.BusinessObjects
{
    public class ProfileSettingsService : IProfileSettingsService
    {
        private List<ProfileItem> _ProfileItems;
        /// <summary>
        /// Starting with an empty list lets the getters answer their defaults before any profile is
        /// loaded.
        /// </summary>
        public ProfileSettingsService()
        {
            ProfileItems = new List<ProfileItem>();
        }
        public List<ProfileItem> ProfileItems
        {
            get { return _ProfileItems; }
            set { _ProfileItems = value; }
        }
        /// <summary>
        /// Loads the stored profile only when id is zero or more and either no current profile is
        /// given or its DatabaseID equals id. Otherwise the clean profile is taken, for example
        /// with id -1, or with id 5 against a current profile 7. An exception inside the try, such
        /// as a current profile with no DatabaseID, is swallowed and leaves the empty list set on
        /// entry.
        /// </summary>
        public void SetProfileItems(IUnityContainer container, Profile currentProfile, int id = -1)
        {
            ProfileItems = new List<ProfileItem>();
            IUser user = container.Resolve<IUser>();
            ProfileItems.Clear();
            try
            {
                if (id < 0 || (currentProfile != null && currentProfile.DatabaseID.Value != id))
                {
                    ILoadUserProfile UserProfile = container.Resolve<ILoadUserProfile>();
                    ProfileItems = UserProfile.CleanProfile;
                }
                else
                {
                    ILoadUserProfile UserProfile = container.Resolve<ILoadUserProfile>();
                    ProfileItems = UserProfile.LoadedProfile(id);
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// An item is applied under a behaviour its module offers for use (any offered but None),
        /// not under ProfileItem's untouched starting behaviour, which the module may not offer.
        /// </summary>
        private static bool InUse(ProfileItem p)
        {
            return p.Behaviour != Behaviours.None && p.AllowedBehaviours.Contains(p.Behaviour);
        }
        /// <summary>
        /// Returns 0 unless the item exists with a behaviour in use (see InUse); with duplicate
        /// keys only the first match is used.
        /// </summary>
        public Int32 ProfileGetInt(string ID)
        {
            if (!ProfileItemEnabled(ID)) { return 0; }
            Int32 val = 0;
            if (ProfileItems != null)
            {
                if (ProfileItems.Count(k => k.Key == ID) > 0)
                {
                    ProfileItem p = ProfileItems.First(k => k.Key == ID);
                    if (InUse(p)) { val = p.ValueInt; }
                }
            }
            return val;
        }
        /// <summary>
        /// Follows the same rules as ProfileGetInt but returns ValueDouble.
        /// </summary>
        public Double ProfileGetDouble(string ID)
        {
            if (!ProfileItemEnabled(ID)) { return 0; }
            Double val = 0;
            if (ProfileItems != null)
            {
                if (ProfileItems.Count(k => k.Key == ID) > 0)
                {
                    ProfileItem p = ProfileItems.First(k => k.Key == ID);
                    if (InUse(p)) { val = p.ValueDouble; }
                }
            }
            return val;
        }
        /// <summary>
        /// True when any item has the key, whatever its behaviour, so an item can count as set here
        /// yet still read back as a default from the getters.
        /// </summary>
        public bool ProfileItemSet(string ID)
        {
            return (ProfileItems.Count(k => k.Key == ID) > 0);
        }
        /// <summary>
        /// Returns the trimmed value for each behaviour in use (see InUse).
        /// </summary>
        public string ProfileGetString(string ID)
        {
            String val = "";
            if (ProfileItems != null)
            {
                if (ProfileItems.Count(k => k.Key == ID) > 0)
                {
                    ProfileItem p = ProfileItems.First(k => k.Key == ID);
                    if (InUse(p)) { val = p.Value.Trim(); }
                }
            }
            return val;
        }
        /// <summary>
        /// Keys are compared with string equality, so matching is case-sensitive.
        /// </summary>
        public bool ProfileItemEnabled(string ID)
        {
            bool val = false;
            if (ProfileItems != null)
            {
                if (ProfileItems.Count(k => k.Key == ID) > 0)
                {
                    ProfileItem p = ProfileItems.First(k => k.Key == ID);
                    if (InUse(p)) { return true; }
                }
            }
            return val;
        }
        /// <summary>
        /// Reads ValueDouble and converts it, so a stored 2.5 comes back as 2.5m; there is no
        /// separate decimal value.
        /// </summary>
        public Decimal ProfileGetDecimal(string ID)
        {
            Decimal val;
            val = 0;
            if (ProfileItems != null)
            {
                if (ProfileItems.Count(k => k.Key == ID) > 0)
                {
                    ProfileItem p = ProfileItems.First(k => k.Key == ID);
                    if (InUse(p)) { return Convert.ToDecimal(p.ValueDouble); }
                }
            }
            return val;
        }
        /// <summary>
        /// A missing item, or one not in use, reads as false, the same as a stored false.
        /// </summary>
        public Boolean ProfileGetBool(string ID)
        {
            Boolean val = false;
            if (ProfileItems != null)
            {
                if (ProfileItems.Count(k => k.Key == ID) > 0)
                {
                    ProfileItem p = ProfileItems.First(k => k.Key == ID);
                    if (InUse(p)) { val = p.ValueBool; }
                }
            }
            return val;
        }
        /// <summary>
        /// True only when the item exists with behaviour UseDefaultValue (Default).
        /// </summary>
        public bool ProfileItemBehaviourEnabled(string ID)
        {
            if (ProfileItems != null)
            {
                if (ProfileItems.Count(k => k.Key == ID) > 0)
                {
                    ProfileItem p = ProfileItems.First(k => k.Key == ID);
                    if (p.Behaviour == Behaviours.UseDefaultValue) { return true; }
                }
            }
            return false;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects.UserProfile;

namespace PriraVik.Rating.BusinessObjects.Profiles
{
    public class ProfileParser
    {
        /// <summary>
        /// An item's value is applied under DefaultValue, Visible or Editable only where its module
        /// offers that behaviour (AllowedBehaviours; the rating items offer Visible and Editable),
        /// not under ProfileItem's untouched starting Default, which the module may not offer.
        /// </summary>
        private static bool Applies(ProfileItem item)
        {
            Behaviours behaviour = item.Behaviour;
            return (behaviour == Behaviours.DefaultValue || behaviour == Behaviours.Visible || behaviour == Behaviours.Editable) && item.AllowedBehaviours.Contains(behaviour);
        }

        /// <summary>
        /// True only when the key exists and its first matching item has a behaviour that applies
        /// its value (see Applies); a MultiValue item counts as disabled here.
        /// </summary>
        public bool ProfileItemEnabled(List<ProfileItem> profileItems, string settingsKey)
        {
            bool bRet = false;

            if (profileItems != null && profileItems.Count(k => k.Key == settingsKey) > 0)
            {
                // found it in the group, now need to check that its behaviour is one its module offers for use, no exception or anything
                if (Applies(profileItems.First(k => k.Key == settingsKey)))
                    return true;
            }

            return bRet;
        }

        public int ProfileGetInt(List<ProfileItem> profileItems, string settingsKey)
        {
            // The enabled check already requires a behaviour that applies, so the later checks
            // repeat it; a missing key and a stored 0 both return 0.
            if (!ProfileItemEnabled(profileItems, settingsKey))
                return 0;

            int iRet = 0;

            if (profileItems != null && profileItems.Count(k => k.Key == settingsKey) > 0)
            {
                ProfileItem item = profileItems.First(k => k.Key == settingsKey);
                if (Applies(item))
                    iRet = item.ValueInt;
            }

            return iRet;
        }

        public double ProfileGetDouble(List<ProfileItem> profileItems, string settingsKey)
        {
            if (!ProfileItemEnabled(profileItems, settingsKey))
                return 0;

            double dRet = 0;

            if (profileItems != null && profileItems.Count(k => k.Key == settingsKey) > 0)
            {
                ProfileItem item = profileItems.First(k => k.Key == settingsKey);
                if (Applies(item))
                    dRet = item.ValueDouble;
            }
            return dRet;
        }

        /// <summary>
        /// Presence only: true whatever the item's behaviour.
        /// </summary>
        public bool ProfileItemSet(List<ProfileItem> profileItems, string settingsKey)
        {
            return profileItems != null && profileItems.Count(k => k.Key == settingsKey) > 0;
        }

        /// <summary>
        /// Unlike the numeric getters, MultiValue items also yield their text; a missing key gives
        /// an empty string.
        /// </summary>
        public string ProfileGetString(List<ProfileItem> profileItems, string settingsKey)
        {
            string sRet = "";

            if (profileItems != null && profileItems.Count(k => k.Key == settingsKey) > 0)
            {
                ProfileItem item = profileItems.First(k => k.Key == settingsKey);
                if (Applies(item) || item.Behaviour == Behaviours.MultiValue)
                    sRet = item.Value.Trim();
            }

            return sRet;
        }

        /// <summary>
        /// Gets the value of the ProfileItem from the list, from a Decimal, converted to double then convert to decimal.
        /// </summary>
        /// <param name="profileItems"></param>
        /// <param name="settingsKey"></param>
        /// <returns></returns>
        public decimal ProfileGetDecimal(List<ProfileItem> profileItems, string settingsKey)
        {
            // Passing through double keeps roughly 15 significant digits of the stored value.
            decimal dRet = 0;

            if (profileItems != null && profileItems.Count(k => k.Key == settingsKey) > 0)
            {
                ProfileItem item = profileItems.First(k => k.Key == settingsKey);
                if (Applies(item))
                    dRet = Convert.ToDecimal(item.ValueDouble);
            }
            return dRet;
        }



        /// <summary>
        /// A missing key and a stored false both return false.
        /// </summary>
        public bool ProfileGetBool(List<ProfileItem> profileItems, string settingsKey)
        {
            bool bRet = false;

            if (profileItems != null && profileItems.Count(k => k.Key == settingsKey) > 0)
            {
                ProfileItem item = profileItems.First(k => k.Key == settingsKey);
                if (Applies(item))
                    bRet = item.ValueBool;
            }
            return bRet;
        }

        /// <summary>
        /// Used mostly for multi items, for example DryIce, Value and GFC all are multi items, and will be attached to a package as a behaviour
        /// Value is not in use because Value could be not set or set to NoValue which happens to be 0, so checking for value not 0 is not a good check
        /// </summary>
        /// <param name="profileItems"></param>
        /// <param name="settingsKey"></param>
        /// <returns></returns>
        public bool ProfileItemBehaviourEnabled(List<ProfileItem> profileItems, string settingsKey)
        {
            // Only the first item with the key is inspected; later duplicates are ignored.
            if (profileItems != null && profileItems.Count(k => k.Key == settingsKey) > 0 && profileItems.First(k => k.Key == settingsKey).Behaviour == Behaviours.MultiValue)
                return true;

            return false;
        }
    }
}

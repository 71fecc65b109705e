/*
 * Looks up profile items by key, then either reports whether one is valid or overwrites it with a
 * user-defined bool, string or double value. Each method accepts a null list and acts only on the
 * first item whose Key equals the given key. When no key matches, the list is left unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects.UserProfile;
using System;

namespace PriraVik.MIBEVIO.BusinessObjects.Profiles
{
    public class ProfileParser
    {
        /// <summary>
        /// Returns false for a null list or an unknown key. When keys repeat, only the first
        /// match's IsValid counts.
        /// </summary>
        public bool ProfileItemIsValid(List<ProfileItem> profileItems, string settingsKey)
        {
            bool settingsItemIsValid = false;
            if (profileItems != null)
            {
                // Count walks the whole list and First walks it again. Count > 0 ensures that
                // First finds an item and does not throw.
                if (profileItems.Count(k => k.Key == settingsKey) > 0)
                {
                    ProfileItem profileItem = profileItems.First(k => k.Key == settingsKey);
                    if (profileItem.IsValid)
                        return true;
                }
            }
            return settingsItemIsValid;
        }

        public List<ProfileItem> ProfileSetBool(List<ProfileItem> profileItems, ProfileItem profileItem, string settingsKey)
        {
            if (profileItems != null)
            {
                if (profileItems.Count(k => k.Key == settingsKey) > 0)
                {
                    profileItem = profileItems.First(k => k.Key == settingsKey);
                    // Behaviour becomes UserDefined, and the flag is always set to true; this
                    // method never writes false.
                    profileItem.Behaviour = PriraVik.BusinessObjects.UserProfile.Behaviours.UserDefined;
                    profileItem.ValueBool = true;
                }
            }
            // Returns the same list reference it was given, including null.
            return profileItems;
        }

        public List<ProfileItem> ProfileSetString(List<ProfileItem> profileItems, ProfileItem profileItem, string settingsKey, string MigratedValue)
        {
            if (profileItems != null)
            {
                if (profileItems.Count(k => k.Key == settingsKey) > 0)
                {
                    profileItem = profileItems.First(k => k.Key == settingsKey);
                    profileItem.Behaviour = PriraVik.BusinessObjects.UserProfile.Behaviours.UserDefined;
                    profileItem.Value = MigratedValue;
                }
            }
            return profileItems;
        }

        public List<ProfileItem> ProfileSetDecimal(List<ProfileItem> profileItems, ProfileItem profileItem, string settingsKey, decimal MigratedValue)
        {
            if (profileItems != null)
            {
                if (profileItems.Count(k => k.Key == settingsKey) > 0)
                {
                    profileItem = profileItems.First(k => k.Key == settingsKey);
                    profileItem.Behaviour = PriraVik.BusinessObjects.UserProfile.Behaviours.UserDefined;
                    // The decimal is converted to double, which can round. For example, 0.1m
                    // becomes the nearest double to 0.1.
                    profileItem.ValueDouble = Convert.ToDouble(MigratedValue);
                }
            }
            return profileItems;
        }
    }
}

/*
 * Reads and writes single entries in a list of profile items, found by their Key string, where
 * only the first item with a matching key is ever used. Setters mark the found item as overriding
 * the customer value, store the new value in the field for its type, and return the same list. If
 * the list is null or no key matches, the setters change nothing. Getters return the stored value
 * only when the item's Behaviour allows it, and otherwise return false, an empty string or zero. A
 * value written by a setter therefore reads back through the matching getter.
 */
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.BusinessObjects.Shipping;
using System.Collections.Generic;
using System;
using System.Linq;



namespace PriraVik.MIBEVIO.BasicHandling.GUI.Profiles
{
    public class ProfileParser
    {
        /// <summary>
        /// Returns true only when the first item with this key has IsValid set; a null list or a
        /// missing key gives false.
        /// </summary>
        public bool ProfileItemIsValid(List<ProfileItem> profileItems, string settingsKey)
        {
            bool rc = false;
            if (profileItems != null)
            {
                if (profileItems.Count(k => k.Key == settingsKey) > 0)
                {
                    var item = profileItems.First(k => k.Key == settingsKey);
                    if (item.IsValid)
                        return true;
                }
            }
            return rc;
        }

        public List<ProfileItem> ProfileSetBool(List<ProfileItem> profileItems, ProfileItem profileItem, string settingsKey, bool selectedValue)
        {

            if (profileItems != null)
            {
                if (profileItems.Count(k => k.Key == settingsKey) > 0)
                {
                    profileItem = profileItems.First(k => k.Key == settingsKey);
                    // Setting Behaviour to OverrideCustomer is what makes ProfileItemEnabled and
                    // the getters report this item's value instead of their default.
                    profileItem.Behaviour = Behaviours.OverrideCustomer;
                    profileItem.ValueBool = selectedValue;
                }
            }
            return profileItems;
        }

        public List<ProfileItem> ProfileSetString(List<ProfileItem> profileItems, ProfileItem profileItem, string settingsKey, string profileValue)
        {

            if (profileItems != null)
            {
                if (profileItems.Count(k => k.Key == settingsKey) > 0)
                {
                    profileItem = profileItems.First(k => k.Key == settingsKey);
                    profileItem.Behaviour = Behaviours.OverrideCustomer;
                    profileItem.Value = profileValue;
                }
            }
            return profileItems;
        }

        public List<ProfileItem> ProfileSetDecimal(List<ProfileItem> profileItems, ProfileItem profileItem, string settingsKey, decimal profileValue)
        {
            if (profileItems != null)
            {
                if (profileItems.Count(k => k.Key == settingsKey) > 0)
                {
                    profileItem = profileItems.First(k => k.Key == settingsKey);
                    profileItem.Behaviour = Behaviours.OverrideCustomer;
                    // The decimal is stored as a double, and ProfileGetDecimal converts it back,
                    // so for example 12.5m is stored as 12.5 and read back as 12.5m.
                    profileItem.ValueDouble = Convert.ToDouble(profileValue);
                }
            }
            return profileItems;
        }

        /// <summary>
        /// Returns true only for Behaviour OverrideCustomer; any other behaviour, a missing key or
        /// a null list gives false.
        /// </summary>
        internal bool ProfileItemEnabled(List<ProfileItem> profileItems, string settingsKey)
        {
            bool rc = false;
            if (profileItems != null)
            {
                if (profileItems.Count(k => k.Key == settingsKey) > 0)
                {

                    var item = profileItems.First(k => k.Key == settingsKey);
                    if (item.Behaviour == Behaviours.OverrideCustomer)
                        return true;

                }
            }
            return rc;
        }

        internal string ProfileGetString(List<ProfileItem> profileItems, string settingsKey)
        {
            string rc = "";
            if (profileItems != null)
            {
                if (profileItems.Count(k => k.Key == settingsKey) > 0)
                {

                    var item = profileItems.First(k => k.Key == settingsKey);
                    // Unlike the bool and decimal getters, the string getter also accepts
                    // Overridable_Default_Customer, and it trims the value, so "  abc " comes back
                    // as "abc".
                    if (new Behaviours[] { Behaviours.OverrideCustomer, Behaviours.Overridable_Default_Customer}.Contains(item.Behaviour))
                        rc = item.Value.Trim();

                }
            }
            return rc;
        }

        internal bool ProfileGetBool(List<ProfileItem> profileItems, string settingsKey)
        {
            bool rc = false;
            if (profileItems != null)
            {
                if (profileItems.Count(k => k.Key == settingsKey) > 0)
                {

                    var item = profileItems.First(k => k.Key == settingsKey);
                    // With any other behaviour the result stays false, even when ValueBool is
                    // true.
                    if (item.Behaviour == Behaviours.OverrideCustomer)
                        rc = item.ValueBool;

                }
            }
            return rc;
        }

        internal decimal ProfileGetDecimal(List<ProfileItem> profileItems, string settingsKey)
        {
            decimal rc = 0m;
            if (profileItems != null)
            {
                if (profileItems.Count(k => k.Key == settingsKey) > 0)
                {

                    var item = profileItems.First(k => k.Key == settingsKey);
                    // With any other behaviour the result stays 0m, whatever ValueDouble holds.
                    if (item.Behaviour == Behaviours.OverrideCustomer)
                        rc = Convert.ToDecimal(item.ValueDouble);

                }
            }
            return rc;
        }


    }
}

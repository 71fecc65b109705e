/*
 * Turns enum values into items with localized descriptions. The text for each value is looked up
 * in a shared resource table under a key built from the type and member name, and the raw enum
 * name is used when no entry is found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PELVAVIO.Shipping.BusinessObjects;
using static PriraVik.BusinessObjects.EnumNames;
using PriraVik.Languages.Resources;
using System.Resources;
using System.ComponentModel;

namespace PELVAVIO.Shipping.GUI.Models
{
    public static class EnumHelper
    {
        public static List<EnumListItem> GetEnumList(Type t)
        {
            List<EnumListItem> l = new List<EnumListItem>();
                // Distinct compares the boxed values, so enum names that share one underlying
                // value produce a single item.
                foreach (Object i in Enum.GetValues(t).Cast<object>().Distinct())
                {
                    string display = GetEnumDescription((Enum)i);
                    l.Add(new EnumListItem() { Value = (Enum)i, Description = display });
                }
            return l;
        }

        public static string GetEnumDescription(Enum e)
        {
            try
            {
                Type finalType = e.GetType();
                // Values of these two enum types are looked up under the SpecialServiceTypes
                // prefix, so they share its translations. For example, member X gives the key
                // "SpecialServiceTypes_X".
                if (finalType == typeof(BusinessObjects.Enums.DeliverBySpecialServiceOptions) ||
                    finalType == typeof(PELVAVIO.Shipping.BusinessObjects.Enums.HazardousSpecialServiceTypes))
                {
                    finalType = typeof(PELVAVIO.Shipping.BusinessObjects.Enums.SpecialServiceTypes);
                }

                string Key = finalType.Name + "_" + e.MemberName();

                Type resourceType = typeof(PriraVik.Languages.Resources.Resources);
                ResourceManager rm = new ResourceManager(resourceType.FullName, resourceType.Assembly);
                // A missing or empty entry, or any exception during the lookup, falls back to
                // e.ToString(). Found text is trimmed.
                string v = rm.GetString(Key);
                if (String.IsNullOrEmpty(v))
                    return e.ToString();
                return v.Trim();
            }
            catch (Exception) { return e.ToString(); }
        }
    }
}

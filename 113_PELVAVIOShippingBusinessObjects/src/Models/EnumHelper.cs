using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Resources;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping;
using PriraVik.Languages.Resources;

namespace PELVAVIO.Shipping.BusinessObjects.Models
{
    /// <summary>
    /// This static class extends the abilites of the enum system.
    /// </summary>
    public static class EnumHelper
    {
        /// <summary>
        /// converts the string in the attribute for he enum into something we can use for displays and selects
        /// </summary>
        /// <param name="t">Type of enum to be processed</param>
        /// <returns> Generic List of Enum List Items</returns>
        public static  List<EnumListItem> GetEnumList(Type t)
        {
            List<EnumListItem> enumList = new List<EnumListItem>();

            // Enum.GetValues returns the values in order and throws when t is not an enum type;
            // each value gets one item, also one that several names share.
            foreach (Enum val in Enum.GetValues(t).Cast<Enum>().Distinct())
            {
                string sDesc = GetEnumDescription(val);
                enumList.Add(new EnumListItem
                {
                    Value = val,
                    Description = sDesc
                });
            }
            return enumList;
        }



        /// <summary>
        /// This method first tries to retrieve the enum description from the Custom List Item Description Attribute,
        /// if that fails and there is a resource data type attached, then we look up the resource and return the description for the enum in the matching language
        /// </summary>
        /// <returns></returns>
        public static string GetEnumDescription(Enum e)
        {
            try
            {
                // first we have to look up the enum's type and resource data type ourselves,
                // because the normal process isn't smart enough to do this for our [Value RESOURCEDATATYPE] attributes for some reason...
                System.Type enumType = e.GetType();
                // These two enums share their resource keys with SpecialServiceTypes, so the
                // lookup switches to that type's name.
                if (enumType == typeof(DeliverBySpecialServiceOptions) || enumType == typeof(HazardousSpecialServiceTypes))
                {
                    enumType = typeof(SpecialServiceTypes);
                }

                // The resource key is TypeName_Value; for example, value X of SpecialServiceTypes
                // is looked up as "SpecialServiceTypes_X", X the member's own name, not another name
                // sharing its value.
                string ResourceReference = enumType.Name + "_" + PriraVik.BusinessObjects.EnumNames.MemberName(e);
                Type currentResource = typeof(PriraVik.Languages.Resources.Resources);
                // A new ResourceManager is built on every call, and the lookup uses the current UI
                // culture.
                ResourceManager resourceManager = new ResourceManager(currentResource.FullName, currentResource.Assembly);
                string ResourceText = resourceManager.GetString(ResourceReference);
   
                // If the key is missing or the text is empty, the enum's own name is shown
                // instead.
                if (string.IsNullOrEmpty(ResourceText))
                    return e.ToString();

                return ResourceText.Trim();
            }
            catch (Exception )
            {

                // Any failure also falls back to the enum's name, so this method never throws.
                return e.ToString();
            }
           
        }
    }
}

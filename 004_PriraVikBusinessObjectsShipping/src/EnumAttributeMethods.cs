/*
 * Extension methods that read display and wire values from attributes on enum members through
 * reflection, plus a reverse lookup from a string back to an enum member. Each forward lookup
 * finds the member's field by its name. When a member has no attributes at all, GetDescription,
 * GetDropDownDisplay and GetFSMSEnumValue all fall back to the member name, but they return
 * different results when other attributes are present. The web-service pair goes through
 * GetAttribute and turns a failure into an empty string or, for the reverse lookup, a single
 * exception.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.Linq;

namespace PriraVik.BusinessObjects.Shipping 
{
    public static class EnumAttributeMethods
    {
        public static string GetDescription(this Enum enumObj)
        {
            // GetField needs a declared member name. A value with no matching member, such as
            // combined flags or an undefined number, gives null here, and the next line then
            // throws.
            FieldInfo fi = enumObj.GetType().GetField(enumObj.ToString());

            object[] obArray = fi.GetCustomAttributes(false);

            // The name fallback applies only when there are no attributes at all; a member
            // carrying only other attributes yields an empty string. The type test is exact, so a
            // subclass of DescriptionAttribute is not recognised.
            if (obArray.Length == 0)
            {
                return enumObj.ToString();
            }
            else
            {
                DescriptionAttribute attrib;
                Type t = typeof(DescriptionAttribute);
                foreach (object attr in obArray)
                {
                    if (attr.GetType() == t)
                    {
                        attrib = (DescriptionAttribute)attr;
                        return attrib.Description;
                    }
                }
                return "";
            }

        }

        public static string GetDropDownDisplay(this Enum enumObj)
        {
            FieldInfo fi = enumObj.GetType().GetField(enumObj.ToString());

            object[] obArray = fi.GetCustomAttributes(false);

            if (obArray.Length == 0)
            {
                return enumObj.ToString();
            }
            else
            {
                DropDownDisplayAttribute attrib;
                Type t = typeof(DropDownDisplayAttribute);
                foreach (object attr in obArray)
                {

                    if (attr.GetType() == t)
                    {
                        attrib = (DropDownDisplayAttribute)attr;
                        return attrib.Name;
                    }
                }
                // Same empty-string result as GetDescription when attributes exist but none is a
                // DropDownDisplayAttribute.
                return "";
            }
        }

        public static string GetFSMSEnumValue(this Enum enumObj)
        {
            FieldInfo fi = enumObj.GetType().GetField(enumObj.ToString());

            // Unlike the two methods above, an undefined value returns an empty string here
            // instead of throwing.
            if (fi != null)
            {
                object[] obArray = fi.GetCustomAttributes(false);

                if (obArray.Length == 0)
                {
                    return enumObj.ToString();
                }
                else
                {
                    FSMSEnumValue attrib;
                    Type t = typeof(FSMSEnumValue);
                    foreach (object attr in obArray)
                    {

                        if (attr.GetType() == t)
                        {
                            attrib = (FSMSEnumValue)attr;
                            return attrib.Name;
                        }
                    }
                    // Other attributes are present but none is FSMSEnumValue: this falls back to
                    // the member name, not to an empty string.
                    return enumObj.ToString();
                }
            }
            else
            {
                return "";
            }
        }

        public static string GetWebServiceTranslationValue(this Enum e)
        {
            try
            {
                WebServicesTranslationAttribute attribute;
                attribute = e.GetAttribute<WebServicesTranslationAttribute>();
                // With no attribute, GetAttribute returns null and this line throws; with two
                // matching attributes, SingleOrDefault throws. The catch turns both cases, and an
                // undefined value, into an empty string.
                return attribute.TranslationValue;
            }
            catch (Exception)
            {
                return "";
            }
        }

        public static TAttribute GetAttribute<TAttribute>(this Enum value)
            where TAttribute : Attribute
        {
            var enumType = value.GetType();
            var name = Enum.GetName(enumType, value);
            // OfType also accepts subclasses of TAttribute, unlike the exact type tests in the
            // methods above.
            return enumType.GetField(name).GetCustomAttributes(false).OfType<TAttribute>().SingleOrDefault();
        }
        
        public static Enum GetWebServiceTranslationValue<T>(this string value)
        {
            // T has no constraint, so a non-enum type makes GetValues throw outside the try and
            // reach the caller.
            foreach (Enum enumValue in Enum.GetValues(typeof(T)))
            {
                try
                {
                    string enumTranslationValue = GetWebServiceTranslationValue(enumValue);
                    // Case and surrounding spaces are ignored, and the first match in declaration
                    // order wins: "abc " matches "ABC". Members without a translation give an
                    // empty string, so a blank input matches the first such member. A null input
                    // throws inside the try and ends in the exception below.
                    if (enumTranslationValue.ToUpper().Trim() == value.ToUpper().Trim()) return enumValue;
                }
                catch (Exception)
                {
                }
            }
            throw new Exception("Unable to translate string value to ENUM");
        }

    }
}

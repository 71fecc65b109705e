/*
 * Returns the text of an enum value's first DescriptionAttribute, falling back to the value's name
 * when it has none.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace PriraVik.Desktop.Rating.Utilities
{
    public static class GetEnumDescription
    {
        public static string EnumValue(Enum value)
        {
            // Expects a single named member, because its ToString() name is used to find the enum
            // field that carries the attribute.
            DescriptionAttribute[] atts = (DescriptionAttribute[])(value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false));

            if (atts != null && atts.Length > 0)
                return atts[0].Description;
            else
                return value.ToString();
        }
    }
}

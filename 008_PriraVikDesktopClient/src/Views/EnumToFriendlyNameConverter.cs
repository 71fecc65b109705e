/*
 * Converts an enum value to display text taken from the DescriptionAttribute on its member, for
 * one-way bindings. It finds the member by reflection from value.ToString(), so a value with no
 * matching field, such as a flags combination that prints as "A, B", yields an empty string. A
 * member with no attributes returns its plain name, while one with attributes but no Description
 * also yields an empty string.
 */
using System;
using System.Windows.Data;
using System.Reflection;
using System.ComponentModel;
namespace PriraVik.Desktop.Client.Views
{
    [ValueConversion(typeof(object), typeof(string))]
    public class EnumToFriendlyNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // For a non-enum value such as the string "x", GetField looks for a field named
                // "x" on string, finds none and the method falls through to string.Empty.
                FieldInfo fieldInfo = value.GetType().GetField(value.ToString());

                if (fieldInfo != null)
                {
                    object[] attribute = fieldInfo.GetCustomAttributes(false);
                    if (attribute.Length == 0)
                        return value.ToString();

                    Type descriptionAttributeType = typeof(DescriptionAttribute);

                    // The parameter is compared case-insensitively via ToUpper, so "NoDropDown"
                    // and "nodropdown" both match.
                    if (parameter != null && parameter.ToString().ToUpper() == "NODROPDOWN")
                    {
                        foreach (var atr in attribute)
                        {
                            if (atr.GetType() == descriptionAttributeType)
                            {
                                if (parameter != null && parameter.ToString().ToUpper() == "ENUMALSO") return (value.ToString()) + " - " + ((DescriptionAttribute)atr).Description;
                                return ((DescriptionAttribute)atr).Description;
                            }
                        }
                    }
                    else
                    {
                        foreach (var atr in attribute)
                        {
                            if (atr.GetType() == descriptionAttributeType)
                            {
                                // With parameter "EnumAlso", a member Active described as "In use"
                                // gives "Active - In use"; any other parameter gives just "In
                                // use".
                                if (parameter != null && parameter.ToString().ToUpper() == "ENUMALSO") return (value.ToString()) + " - " + ((DescriptionAttribute)atr).Description;
                                return ((DescriptionAttribute)atr).Description;
                            }
                        }

                    }
                }
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Bindings that use this converter must be one-way, since any write back from the
            // target throws.
            throw new Exception("Can not convert back");
        }
    }
}

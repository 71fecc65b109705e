/*
 * Turns an enum value into display text for WPF bindings by reading attributes on the enum
 * member's field. Convert finds the field, then returns the DropDownDisplayAttribute name or the
 * DescriptionAttribute text, chosen by the converter parameter. An "ENUMALSO" parameter prefixes
 * the raw member name. Conversion is one-way only.
 */
using System;
using System.Reflection;
using System.Globalization;
using System.ComponentModel;
using System.Windows.Data;
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Shipping.ServiceAvailability.Configuration.Views
{
    //Turn an enum into Description
    [ValueConversion(typeof(object), typeof(string))]
    public class EnumDescriptionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // GetField uses the member name from ToString, so a combined flags value ("A, B")
                // or an undefined number finds no field and the result is an empty string.
                FieldInfo fi = value.GetType().GetField(value.ToString()); //Get .Net to get our field

                if (fi != null)
                {
                    object[] attributes = fi.GetCustomAttributes(false);
                    if (attributes.Length != 0)
                    {
                        Type t = typeof(DropDownDisplayAttribute);
                        Type d = typeof(DescriptionAttribute);
                        // The parameter is upper-cased before comparing, so "nodropdown" also
                        // selects this branch, which only looks at DescriptionAttribute.
                        if (parameter != null && parameter.ToString().ToUpper() == "NODROPDOWN")
                        {
                            foreach (object attr in attributes)
                            {
                                // The exact type is compared, so a subclass of
                                // DescriptionAttribute is not matched.
                                if (attr.GetType() == d)
                                {
                                    if (parameter != null && parameter.ToString().ToUpper() == "ENUMALSO")
                                    {
                                        return value.ToString() + " -   (" + ((DescriptionAttribute)attr).Description + ")";
                                    }
                                    return ((DescriptionAttribute)attr).Description;
                                }
                            }
                        }
                        else//Default to Dropdown
                        {
                            foreach (object attr in attributes)
                            {
                                if (attr.GetType() == t)
                                {
                                    if (parameter != null && parameter.ToString().ToUpper() == "ENUMALSO")
                                    {
                                        // For example, with "ENUMALSO" a member Ground whose
                                        // dropdown name is "Ground Service" gives "Ground -
                                        // (Ground Service)".
                                        return value.ToString() + " -   (" + ((DropDownDisplayAttribute)attr).Name + ")";
                                    }
                                    return ((DropDownDisplayAttribute)attr).Name;
                                }
                            }

                            // Reached only when the member has no DropDownDisplayAttribute, so
                            // Description is the fallback.
                            foreach (object attr in attributes)
                            {
                                if (attr.GetType() == d)
                                {
                                    if (parameter != null && parameter.ToString().ToUpper() == "ENUMALSO")
                                    {
                                        return value.ToString() + " -   (" + ((DescriptionAttribute)attr).Description + ")";
                                    }
                                    return ((DescriptionAttribute)attr).Description;
                                }
                            }
                        }
                    }
                }
            }
            // A null value, no matching field, or no attribute of either type all give an empty
            // string.
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // ConvertBack always throws, so bindings using this converter must be one-way.
            throw new Exception("Can not convert back");
        }
    }
}

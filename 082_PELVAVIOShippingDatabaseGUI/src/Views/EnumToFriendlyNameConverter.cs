/*
 * Turns an enum value into display text for WPF bindings by reading the attributes on the enum's
 * field, and returns an empty string whenever no text is found. A DropDownDisplayAttribute name is
 * preferred over a DescriptionAttribute unless the converter parameter is NODROPDOWN. An ENUMALSO
 * parameter puts the member name in front of the text. Conversion works in one direction only.
 */
using System;
using System.Reflection;
using System.Windows.Data;
using System.ComponentModel;
using PriraVik.Data.SQLProvider;

namespace PELVAVIO.Shipping.Database.GUI.Views
{
    [ValueConversion(typeof(object), typeof(string))]
    public class EnumToFriendlyNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // Looks up the field named by the value's text. For a non-enum value, or a flags
                // combination such as "A, B", no field matches and the result is empty.
                FieldInfo fi = value.GetType().GetField(value.ToString());
                if (fi != null)
                {
                    object[] attr = fi.GetCustomAttributes(false);

                    if (attr.Length > 0)
                    {
                        Type ddType = typeof(DropDownDisplayAttribute);
                        Type discType = typeof(DescriptionAttribute);
                        // The parameter is compared upper-cased, so "nodropdown" works too.
                        if (parameter != null && parameter.ToString().ToUpper() == @"NODROPDOWN")
                        {
                            foreach (var at in attr)
                            {
                                if (at.GetType() == discType)
                                {
                                    if (parameter != null)
                                        if (parameter.ToString().ToUpper() == @"ENUMALSO")
                                            return value.ToString() + " - " + (((DescriptionAttribute)at).Description);
                       
                                    return (((DescriptionAttribute)at).Description);
                                }
                            }
                        }
                        else
                        {
                            foreach (var at in attr)
                            {
                                // Matching is by exact type, so attributes derived from these two
                                // types are ignored.
                                if (at.GetType() == ddType)
                                {
                                    if (parameter != null)
                                    {
                                        // Example: member Ground with DropDownDisplay name "Ground
                                        // Service" and parameter "EnumAlso" gives "Ground - Ground
                                        // Service".
                                        if (parameter.ToString().ToUpper() == @"ENUMALSO")
                                            return value.ToString() + " - " + (((DropDownDisplayAttribute)at).Name);
                                    }
                               
                                    return (((DropDownDisplayAttribute)at).Name);
                                }
                            }

                            // Falls back to Description only when the field has no
                            // DropDownDisplayAttribute.
                            foreach (var at in attr)
                            {
                                if (at.GetType() == discType)
                                {
                                    if (parameter != null)
                                        if (parameter.ToString().ToUpper() == @"ENUMALSO")
                                            return value.ToString() + " - " + (((DescriptionAttribute)at).Description);
                       
                                    return (((DescriptionAttribute)at).Description);

                                }
                            }
                        }

                    }
                 
                }
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Bindings that use this converter must be one-way, because writing a value back
            // throws.
            throw new Exception(@"Can not convert back");
        }
    }
}

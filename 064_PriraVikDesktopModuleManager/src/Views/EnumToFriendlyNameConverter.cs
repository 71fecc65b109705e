/*
 * Turns an enum value into display text by reading the DescriptionAttribute on the enum field
 * whose name matches the value. Null, or a value without such an attribute, becomes an empty
 * string. The converter works one way only.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Data;

namespace PriraVik.Desktop.ModuleManager.Views
{
    [ValueConversion(typeof(object), typeof(string))]
    public class EnumToFriendlyNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // The field is looked up by the value's text name. For a flags combination such as
                // "A, B", or for an object that is not an enum, no field matches and the result is
                // empty.
                FieldInfo fi = value.GetType().GetField(value.ToString());
                if (fi != null)
                {
                    object[] attributes = fi.GetCustomAttributes(false);

                    if (attributes.Length > 0)
                    {
                        Type typeofDescription = typeof(DescriptionAttribute);

                        // With the parameter NODROPDOWN, in any letter case, the result is the
                        // bare description.
                        if ( parameter != null && parameter.ToString().ToUpper() == "NODROPDOWN")
                        {
                            foreach (object attribute in attributes)
                            {
                                // This is an exact type comparison, so a subclass of
                                // DescriptionAttribute is not recognised.
                                if (attribute.GetType() == typeofDescription)
                                {
                                    if ( parameter != null && parameter.ToString().ToUpper() == "ENUMALSO")
                                    {
                                        return value.ToString() + " - " + ((DescriptionAttribute)attribute).Description;
                                    }
                                    return ((DescriptionAttribute)attribute).Description;
                                }
                            }
                        }
                        else
                        {
                            foreach (object attribute in attributes)
                            {
                                if (attribute.GetType() == typeofDescription)
                                {
                                    // Example: member Fast with Description "Quick mode" gives
                                    // "Fast - Quick mode" when the parameter is EnumAlso, and
                                    // "Quick mode" otherwise.
                                    if (parameter != null && parameter.ToString().ToUpper() == "ENUMALSO")
                                    {
                                        return value.ToString() + " - " + ((DescriptionAttribute)attribute).Description;
                                    }

                                    return ((DescriptionAttribute)attribute).Description;
                                }
                            }
                        }


                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Any binding that pushes a value back through this converter throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new Exception("Can not convert back");
        }
    }
}

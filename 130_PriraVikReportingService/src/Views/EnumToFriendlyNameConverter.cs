/*
 * Converts an enum value into display text for WPF bindings by reading attributes on its enum
 * field. The default path takes DropDownDisplayAttribute.Name and falls back to
 * DescriptionAttribute.Description. The converter parameter NODROPDOWN limits the search to the
 * description. A null value, a value with no matching field, or a field with neither attribute
 * yields an empty string, and converting back always throws.
 */
using Unity;
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Windows.Data;

namespace PriraVik.Reporting.Service.Views
{
    //Added as a means to convert Enums to friendly names.  Uses [DropDownDisplayAttribute] first, then [Description].
    [ValueConversion(typeof(object), typeof(string))]
    public class EnumToFriendlyNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // Get the enum

                FieldInfo fi = value.GetType().GetField(value.ToString());

                if (fi != null)
                {
                    // Get the EnumDescription or DropDownDisplayAttribute attribute value

                    object[] attributes = fi.GetCustomAttributes(false);

                    if (attributes.Length == 0)
                    {
                    }
                    else
                    {
                        Type DropDownDisplayType = typeof(DropDownDisplayAttribute);
                        Type descriptionType = typeof(DescriptionAttribute);
                        // The parameter is compared through ToUpper, so nodropdown and NoDropDown
                        // behave the same. Any other parameter, including ENUMALSO, takes the
                        // default path.
                        if (parameter != null && parameter.ToString().ToUpper() == "NODROPDOWN")
                        {
                            foreach (Object attribute in attributes)
                            {
                                // Types are compared exactly, so a subclass of the attribute does
                                // not match.
                                if (attribute.GetType() == descriptionType)
                                {
                                    if (parameter != null)
                                    {
                                        if (parameter.ToString().ToUpper() == "ENUMALSO")
                                            return ((DescriptionAttribute)attribute).Description;
                                    }
                                    return ((DescriptionAttribute)attribute).Description;
                                }
                            }
                        }
                        else
                        {
                            // Dropdown names are searched across all attributes first, and the
                            // second loop looks for a description only when none is found. A
                            // member with both attributes therefore shows its dropdown name.
                            foreach (Object attribute in attributes)
                            {
                                if (attribute.GetType() == DropDownDisplayType)
                                {
                                    if (parameter != null)
                                    {
                                        if (parameter.ToString().ToUpper() == "ENUMALSO")
                                            return ((DropDownDisplayAttribute)attribute).Name;
                                    }
                                    return ((DropDownDisplayAttribute)attribute).Name;
                                }

                            }
                            foreach (Object attribute in attributes)
                            {
                                if (attribute.GetType() == descriptionType)
                                {
                                    if (parameter != null)
                                    {
                                        if (parameter.ToString().ToUpper() == "ENUMALSO")
                                            return ((DescriptionAttribute)attribute).Description;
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
        /// Converts a value. 
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Display text is one-way, so a binding that writes back through this converter
            // throws.
            throw new Exception("Can not convert back");
        }
    }
}

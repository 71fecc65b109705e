/*
 * Turns an enum value into display text taken from attributes on its field. By default it uses the
 * DropDownDisplay name and falls back to the Description. A NODROPDOWN parameter uses only the
 * Description, and ENUMALSO prefixes the member name, as in "Express - <text>". Null, a value with
 * no matching field or attribute, and a field with no attributes all give an empty string.
 */
using System;
using System.ComponentModel;
using System.Windows.Data;
using PriraVik.BusinessObjects.Pickup;
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Desktop.Pickups.Views
{
    [ValueConversion(typeof(Object), typeof(string))]
    public class EnumToFriendlyNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // Enum ToString returns the member name, so GetField finds the declaring field. An
                // undefined or combined enum value, or most non-enum objects, has no such field
                // and ends in the empty string.
                var field = value.GetType().GetField(value.ToString());
                if (field != null)
                {
                    var attribs = field.GetCustomAttributes(false);
                    if (attribs.Length == 0)
                    {
                        return string.Empty;
                    }

                    var attributeType = typeof(DropDownDisplayAttribute);
                    var attributeType2 = typeof(DescriptionAttribute);
                    // The parameter is compared after ToUpper, so "nodropdown" in any casing also
                    // selects the Description-only branch.
                    if (parameter != null && parameter.ToString().ToUpper() == "NODROPDOWN")
                    {
                        foreach (var attrib in attribs)
                        {
                            if (attrib.GetType() == attributeType2)
                            {
                                if (parameter != null)
                                    if (parameter.ToString().ToUpper() == "ENUMALSO")
                                        return value + " - " + ((DescriptionAttribute)attrib).Description;
                                return ((DescriptionAttribute)attrib).Description;
                            }
                        }
                    }
                    else {
                        foreach (var attrib in attribs)
                        {
                            // This is an exact type comparison, so attributes derived from
                            // DropDownDisplayAttribute or DescriptionAttribute do not match.
                            if (attrib.GetType() == attributeType)
                            {
                                if (parameter != null)
                                {
                                    if (parameter.ToString().ToUpper() == "ENUMALSO")
                                        return value + " - " + ((DropDownDisplayAttribute)attrib).Name;
                                }
                                return ((DropDownDisplayAttribute)attrib).Name;
                            }
                        }
                        // Reached only when no DropDownDisplay attribute is present, so
                        // Description becomes the fallback text.
                        foreach (var attrib in attribs)
                        {
                            if (attrib.GetType() == attributeType2)
                            {
                                if (parameter != null)
                                    if (parameter.ToString().ToUpper() == "ENUMALSO")
                                        return value + " - " + ((DescriptionAttribute)attrib).Description;
                                return ((DescriptionAttribute)attrib).Description;
                            }
                        }
                    }
                }
            } return string.Empty;
        }

        /// <summary>
        /// The converter works in one direction only; any attempt to write back through the binding
        /// raises an exception.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new Exception("Can not convert back");
        }
    }
}

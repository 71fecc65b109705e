/*
 * Converts an enum value to the text of its DescriptionAttribute for WPF bindings, optionally
 * prefixed with the member name; ConvertBack always throws, so only one-way bindings work.
 */
using System;
using System.Windows.Data;
using System.Reflection;

namespace PriraVik.Client.Infrastructure
{
    [ValueConversion(typeof(object), typeof(string))]
    public class EnumToFriendlyNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // A combined flags value, or a non-enum value whose text names no field, gives
                // null here and an empty result.
                var fieldInfo = value.GetType().GetField(value.ToString());
                if (fieldInfo != null)
                {
                    var attribs = fieldInfo.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
                    if (attribs.Length == 0)
                        return string.Empty;

                    // Only DescriptionAttribute instances are read; the first one supplies the text.
                    var descriptionAttr = attribs[0] as System.ComponentModel.DescriptionAttribute;

                    // Compared in upper case, so enumalso also matches; a member Red described as
                    // Bright red then shows Red - Bright red.
                    if (parameter != null)
                        if (parameter.ToString().ToUpper() == "ENUMALSO")
                        {
                            return value.ToString() + " - " + descriptionAttr.Description;
                        }

                    return descriptionAttr.Description;
                }
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new Exception("Can not convert back");
        }
    }
}

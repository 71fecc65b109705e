/*
 * Turns a boolean into the label "[Enable]" or "[Disable]", and anything else into an empty
 * string; ConvertBack applies the same mapping in the opposite direction.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace PriraVik.Security.Configuration
{
    public class DiableEnableTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The `is bool` test comes first, so the nullable cast below always has a value. For
            // example, boxed false gives "[Disable]", and null gives "".
            if (value is bool)
                if ((value as Boolean?).Value)
                    return "[Enable]";
                else
                    return "[Disable]";
            else
                return "";
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Mirrors Convert exactly, so a bool here still becomes a label.
            if (value is bool)
                if ((value as Boolean?).Value)
                    return "[Enable]";
                else
                    return "[Disable]";
            else
                return "";
        }
    }
}

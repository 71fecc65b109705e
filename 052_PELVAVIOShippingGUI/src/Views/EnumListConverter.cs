/*
 * Works only from target back to source: ConvertBack unwraps an EnumListItem's Value for an
 * enum-typed source, and Convert always returns null.
 */
using System;
using System.Windows.Data;
using PELVAVIO.Shipping.GUI.Models;

namespace PELVAVIO.Shipping.GUI.Views
{
    public class EnumListConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A source type that is not an enum, or a value that is not an EnumListItem, yields
            // null.
            if (targetType.IsEnum && value is EnumListItem)
            {
                EnumListItem item = (EnumListItem)value;
                return item.Value;
            }
            else
                return null;

        }
    }
}

/*
 * Binding converter that turns a boolean into a color: true gives WhiteSmoke and false gives
 * Transparent.
 */
namespace PriraVik.Desktop.Client.Views
{
    using System;
    using System.Windows.Data;
    using System.Windows.Media;

    public class ModalColorSelector : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any value that is not a boolean, null included, converts to null.
            if (value is bool)
            {
                bool val = (bool)value;
                if (val) return Colors.WhiteSmoke; else return Colors.Transparent;
            }
            else
                return null;
        }

        /// <summary>
        /// The converter works one way only, because converting back always returns null.
        /// </summary>
        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}

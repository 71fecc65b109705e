/*
 * WPF value converter that negates a bool for bindings. Any non-bool input, null included, gives
 * null. ConvertBack throws NotSupportedException, so it only works in one-way bindings.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace PriraVik.Desktop.RateValidation.Converters
{
    public class BooleanInverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool)
                return !((bool)value);
            else
                return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

using System;
using System.Windows.Data;

namespace PriraVik.Client.Infrastructure.Converters
{
    /// <summary>
    /// True when the bound value is set, false when it is null (as 046's popups declare it).
    /// </summary>
    public class NullToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value != null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

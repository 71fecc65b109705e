/*
 * Value converter that negates a boolean for one-way binding: Convert throws
 * InvalidOperationException unless the target type is bool, then casts the value to bool and
 * inverts it. ConvertBack always throws NotSupportedException.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace PriraVik.Desktop.Import.MySQL.Models
{
    class InverseBooleanConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (targetType != typeof(bool))
                throw new InvalidOperationException("The target must be a boolean");

            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}

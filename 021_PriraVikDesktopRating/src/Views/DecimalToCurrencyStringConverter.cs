// The converter through which the batch grid's link columns
// (RatingViewModel.AddCreateHyperlinkColumn) show their amounts.
using System;
using System.Globalization;
using System.Windows.Data;

namespace PriraVik.Desktop.Rating.Views
{
    /// <summary>
    /// Shows an amount with two decimals, the way the rate lines show charges: 12.5 gives "12.50".
    /// Anything that is not a number, null included, shows as an empty text.
    /// </summary>
    public class DecimalToCurrencyStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is decimal || value is double || value is float || value is int || value is long)
            {
                return System.Convert.ToDecimal(value).ToString("0.00");
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            decimal result;
            if (value != null && decimal.TryParse(value.ToString(), out result))
            {
                return result;
            }
            return Binding.DoNothing;
        }
    }
}

/*
 * WPF binding converter that shows any value as its ToString text and turns edited text back into
 * an int, yielding null for empty or unparsable input.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace PriraVik.Desktop.Shipping.Views
{
	public class IntToStringConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter,
			System.Globalization.CultureInfo culture)
		{
			try
			{
				// Null becomes an empty string; any other value uses its own ToString, so 42
				// becomes "42".
				return value == null ? "" : value.ToString();
			}
			catch (Exception)
			{
				return null;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter,
			System.Globalization.CultureInfo culture)
		{
			try
			{
				var rValue = value.ToString();

				// Empty text yields null rather than 0.
				if (string.IsNullOrEmpty(rValue)) return null;

				// int.Parse uses the current thread culture, not the culture argument; text such
				// as "abc", an out-of-range number, or a null value (which fails at ToString
				// above) throws and lands in the catch, giving null.
				return int.Parse(rValue);
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}

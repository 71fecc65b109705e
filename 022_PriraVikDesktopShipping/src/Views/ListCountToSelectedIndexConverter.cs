/*
 * Maps a list count to a selector index: zero or non-numeric values give -1 (no selection), any
 * other count gives 0 (the first item); converting back is not supported and throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace PriraVik.Desktop.Shipping.Views
{
	public class ListCountToSelectedIndexConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var count = 0;

			// TryParse leaves count at 0 when parsing fails, so non-numeric text is treated like
			// an empty list; a null value throws at ToString.
			int.TryParse(value.ToString(), out count);

			// Only a count of exactly 0 gives -1; for example 5 gives 0, and so does -3.
			if (count == 0)
				return -1;

			return 0;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}

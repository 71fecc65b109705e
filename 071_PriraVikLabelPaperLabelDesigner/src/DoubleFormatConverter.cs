/*
 * Binding converter that shows a double as Math.Round's nearest whole number, with halves going to
 * even (2.5 gives 2); ConvertBack returns null.
 */
using System;
using System.Windows.Data;

namespace PriraVik.Label.PaperLabelDesigner
{
	public class DoubleFormatConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return Math.Round((double)value);
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return null;
		}
	}
}

using System;
using System.Linq;
using System.Windows.Data;
using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure.Settings;

namespace PELVAVIO.Shipping.GUI.Views.Converters
{
	/// <summary>
	/// Converts simple decimals to and from string format so they can be formatted with 
	/// specific cultures. Currently reformats on change of value, 
	/// but not change of culture.
	/// </summary>
	public class DecimalConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if ((targetType == typeof(double)) && (value != null) && (value is string))
			{
				double converted;
				// NumberStyles.Float allows surrounding whitespace, a leading sign, a decimal
				// point and an exponent, but not group separators, so "1,234.5" fails under en-US.
				if (double.TryParse(value.ToString(), System.Globalization.NumberStyles.Float, culture, out converted))
				{
					return converted;
				}

			}        
			else if ((targetType == typeof(decimal)) && (value != null) && (value is string))
			{
				decimal converted = default(decimal);
				if (decimal.TryParse(value.ToString(), System.Globalization.NumberStyles.Float, culture, out converted))
				{
					return converted;
				}

			}
			// Null, non-string input, unparsable text or any target type other than double or
			// decimal yields null.
			return null;

		}


		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if ((value != null) && (targetType == typeof(decimal)))
				{
				string convert = value.ToString();
				return String.Format(culture, "{0}", convert);      
				}
			return "";


		}

	}
}

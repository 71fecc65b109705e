/*
 * Joins all values of a multi-binding into one string, one value per line, and writes !NULL! for
 * each null entry. Reverse conversion is not supported.
 */
using System;
using System.Windows.Data;

namespace PELVAVIO.Shipping.GUI.Views
{
    public class BindingNotificationConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
    		string result = "";

	        // A null array gives an empty string; values {5, null} give "5", a line break,
	        // "!NULL!", a line break.
	        if (values != null) {
		        foreach (object val in values) {
			        if (val == null) {
				        result += "!NULL!" + Environment.NewLine;
			        }
			        else {
				        result += val.ToString() + Environment.NewLine;
			        }
		        }
	        }
	        return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

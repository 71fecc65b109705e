/*
 * Returns a pink brush for the literal placeholder string "~~ Select Mapping ~~" and a black brush
 * for any other string.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace PriraVik.Desktop.Integration.GUI.Views
{
    public class ColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null && value is String)
            {
                if ((String)value == "~~ Select Mapping ~~")
                {
                    return Brushes.Pink;
                }
                else
                {
                    return Brushes.Black;
                }
            }

            // Null or non-string input returns null rather than a brush.
            return null;
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            // Conversion works one way only.
            throw new NotSupportedException();
        }
    }
}

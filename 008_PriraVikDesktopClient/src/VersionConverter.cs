using System;
using System.Windows.Data;

namespace PriraVik.Desktop.Client
{
    public class VersionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return "";

            // Types from the desktop client's own assembly give an empty string, so only versions
            // of other assemblies are shown.
            if ("PriraVik.Desktop.Client" == value.GetType().Assembly.GetName().Name)
                return "";

            return "v" + value.GetType().Assembly.GetName().Version.ToString();
        }
        public object ConvertBack(
object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

}

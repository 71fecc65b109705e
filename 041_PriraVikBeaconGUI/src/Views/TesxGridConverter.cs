/*
 * Gives empty text for null and for any value whose trimmed text begins with "-1", so -1 and -15
 * both show as blank. Every other value shows its ToString result, and ConvertBack returns null.
 */
using PriraVik.Beacon.BusinessObjects;
using System;
using System.Globalization;
using System.Windows.Data;

namespace PriraVik.Beacon.GUI.Views
{
    public class TesxGridConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return "";
            try
            {
                String s = value.ToString();
                if (s.Trim().StartsWith("-1"))
                    return "";
            }
            catch (Exception)
            {
            }
            return value.ToString();

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}

/*
 * Two-way value converter for bindings between an integer and text; any exception during
 * conversion is turned into a null result.
 */
using System;
using System.Windows.Data;

namespace PriraVik.Desktop.Shipping.Views
{
    public class IntToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // A null value throws here and the catch returns null.
                return value.ToString();
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // Empty text gives null; text such as "42" gives 42, while "4.2" or a number
                // beyond the int range makes int.Parse throw and yields null.
                string strValue = value.ToString();
                if (string.IsNullOrEmpty(strValue))
                {
                    return null;
                }
                else
                {
                    return int.Parse(strValue);
                }
            }
            catch (Exception ex)
            {
                return null;
            }
        }
    }
}

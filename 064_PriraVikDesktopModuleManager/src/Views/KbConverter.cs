/*
 * Formats a byte count as kilobyte text for bindings. Example: a long or int of 1536 uses integer
 * division, giving 1 and "1.0 KB", while the double 1536 gives "1.5 KB". Null or any other type
 * shows "0 KB", and if formatting throws the result is null.
 */
using System;
using System.Windows.Data;

namespace PriraVik.Desktop.ModuleManager.Views
{
    public class KbConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string retVal = "0";

                if (value == null)
                {
                    retVal = "0";
                }
                else if ( value is long)
                { 
                    retVal = ((long)value/1024).ToString("0.0"); 
                }
                else if (value is double)
                {
                    retVal = ((double)value / 1024).ToString("0.0"); 
                }
                else if (value is int)
                {
                    retVal = ((int)value / 1024).ToString("0.0"); 
                }
                return (retVal + " KB"); 
            }
            catch (Exception)
            {
                
            }

            return (null);
        }

        /// <summary>
        /// One-way only; always returns null.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (null);
        }
    }
}

/*
 * Value converter that returns Visibility.Collapsed for every input, including ModuleItem values
 * and null, so any bound element stays hidden; ConvertBack returns null.
 */
using PriraVik.Desktop.ModuleManager.Models;
using System;
using System.Windows.Data;

namespace PriraVik.Desktop.ModuleManager.Views
{
    public class CoreVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is ModuleItem)
            {
                ModuleItem mi = (ModuleItem)value; 
            }
            return System.Windows.Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (null);
        }
    }
}

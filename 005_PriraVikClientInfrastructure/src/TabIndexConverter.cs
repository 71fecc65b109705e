/*
 * A one-way WPF converter that turns a TabItem into its position among the containers generated by
 * its parent items control.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace PriraVik.Client.Infrastructure
{
    public class TabIndexConverter : IValueConverter
    {
        /// <summary>
        /// Simply passes back the index of a tab in relation to other tabs on that page.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any value that is not a TabItem gives null; IndexFromContainer returns -1 for an
            // item it did not generate.
            if (value != null && value is TabItem)
            {
                TabItem item = value as TabItem;
                return ItemsControl.ItemsControlFromItemContainer(item).ItemContainerGenerator.IndexFromContainer(item);
            }
            else
                return null;
        }
        
        // This converter does not convert back!
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // UnsetValue tells the binding engine that no value was produced, so nothing is
            // written back to the source.
            return DependencyProperty.UnsetValue;
        }
    }
}

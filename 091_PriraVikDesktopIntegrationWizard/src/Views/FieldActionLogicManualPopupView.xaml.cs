/*
 * Converts between bool and WPF Visibility for bindings. A bool becomes Visible or Collapsed, and
 * a "not" parameter inverts that; a Visibility becomes false for Collapsed or Hidden and true
 * otherwise.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.BusinessObjects;
namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Views
{
    public class VisibilityConverter :IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // The parameter is compared in upper case with surrounding spaces trimmed, so "
                // not " and "Not" both invert. A null parameter leaves p empty and gives the plain
                // mapping.
                string p = "";
                if (parameter != null)
                    p = parameter.ToString().ToUpper().Trim();
                if (value is bool)
                {
                    if ((bool)value)
                    {
                        if (p == "NOT")
                            return System.Windows.Visibility.Collapsed;
                        else
                            return System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        if (p == "NOT")
                            return System.Windows.Visibility.Visible;
                        else
                            return System.Windows.Visibility.Collapsed;
                    }
                }
                else if (value is System.Windows.Visibility)
                {
                    // This is the reverse direction through the same method, where Hidden counts
                    // as not visible just like Collapsed.
                    System.Windows.Visibility v = (System.Windows.Visibility)value;
                    switch (v)
                    {
                        case System.Windows.Visibility.Collapsed:
                        case System.Windows.Visibility.Hidden:
                            return false;
                        default:
                            return true;
                    }
                }
            }
            catch (Exception ex)
            {
                string err = ex.Message.ToString();
            }
            // Any other value type, including null, ends here with null, as does any caught
            // exception.
            return null;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Always returns null, whatever is passed in.
            return null;
        }
    }
}

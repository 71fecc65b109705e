/*
 * Converts in both directions within Convert itself. A bool becomes Visible or Collapsed, and the
 * parameter "NOT" inverts that. A Visibility value becomes a bool. ConvertBack always returns
 * null.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace PriraVik.Desktop.Client
{
    public class VisibilityConverter: IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string str = "";
                if (parameter != null)
                    str = parameter.ToString().ToUpper().Trim();
                if (value is bool)
                {
                    if ((bool)value)
                    {
                        if (str == "NOT")
                            return Visibility.Collapsed;

                        return Visibility.Visible;
                    }
                    else
                    {
                        if (str == "NOT")
                            return Visibility.Visible;
                        return Visibility.Collapsed;
                    }
                }

                // Hidden and Collapsed both map to false, and Visible maps to true.
                if (value is Visibility)
                {
                    switch ((Visibility)value)
                    {
                        case Visibility.Hidden:
                        case Visibility.Collapsed:
                            return false;
                        default:
                            return true;
                    }
                }
            }
            catch (Exception ex)
            {
                string str = ex.Message.ToString();
            }
            // Reached for values that are neither bool nor Visibility, or after an exception was
            // caught, giving null.
            return null;
        }

        public object ConvertBack(
            object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}

/*
 * A WPF value converter that maps a bool to Visible or Collapsed, with a "NOT" parameter reversing
 * the mapping. It also maps a Visibility value back to a bool, and returns null for any other
 * input.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Globalization;

namespace PriraVik.Desktop.Integration.GUI.Views
{
    public class VisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                string Parameter = "";
                if (parameter != null)
                {
                    // Matching is case-insensitive and ignores surrounding spaces, so " not " also
                    // inverts the result.
                    Parameter = parameter.ToString().ToUpper().Trim();
                }
                // Example: true with no parameter gives Visible, and true with "NOT" gives
                // Collapsed. False gives Collapsed, or Visible with "NOT".
                if (value is bool)
                {
                    if (((bool)value))
                    {
                        if (Parameter == "NOT")
                        {
                            return Visibility.Collapsed;
                        }
                        else
                        {
                            return Visibility.Visible;
                        }
                    }
                    else
                    {
                        if (Parameter == "NOT")
                        {
                            return Visibility.Visible;
                        }
                        else
                        {
                            return Visibility.Collapsed;
                        }
                    }
                }
                // Hidden and Collapsed both give false, and Visible gives true. The parameter is
                // not used in this direction.
                if (value is Visibility)
                {
                    Visibility RetVal = ((Visibility)value);
                    if (RetVal == Visibility.Collapsed || RetVal == Visibility.Hidden)
                        return false;
                    return true;
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }

            // Reached for null or for any value that is neither a bool nor a Visibility, as well
            // as after a caught exception.
            return null;
        }

        /// <summary>
        /// Always returns null, so a two-way binding that uses this converter does not get a usable
        /// value back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}

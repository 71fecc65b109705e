/*
 * Converts between bool and Visibility for WPF bindings: true shows and false collapses, a
 * parameter reading NOT reverses that, and a Visibility converts back to a bool. Any other input,
 * or any exception, yields null, and ConvertBack always yields null.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace PriraVik.Desktop.ScanGun.Honeywell.SF61.Views
{
    /// <summary>
    /// Class for the conversion of values to visibility
    /// </summary>
    public class VisibilityConverter : IValueConverter
    {
        /// <summary>
        /// convert bool to visibility
        /// </summary>
        /// <param name="value">value being converted</param>
        /// <param name="targetType">target</param>
        /// <param name="parameter">parameter</param>
        /// <param name="culture">culture sensitive string conversion</param>
        /// <returns>visibility</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // The parameter is upper-cased and trimmed, so " not " and "Not" both select the
                // inverted mapping; a missing parameter leaves the empty string and the plain
                // mapping.
                string param = "";
                if (parameter != null)
                {
                    param = parameter.ToString().ToUpper().Trim();
                }
                if (value is bool)
                {
                    // For example, true with parameter "NOT" returns Collapsed, and false with
                    // "NOT" returns Visible.
                    if ((bool)value == true)
                    {
                        if (param == "NOT")
                        {
                            return System.Windows.Visibility.Collapsed;
                        }
                        return System.Windows.Visibility.Visible;

                    }
                    else
                    {
                        if (param == "NOT")
                        {
                            return System.Windows.Visibility.Visible;
                        }
                        return System.Windows.Visibility.Collapsed;
                    }
                }

                if (value is System.Windows.Visibility)
                {
                    switch ((System.Windows.Visibility)value)
                    {
                        // Hidden and Collapsed both count as not shown, so only Visible maps to
                        // true.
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
                ex.Message.ToString();
            }
            // Reached for null, for types other than bool or Visibility, and after a caught
            // exception.
            return null;
        }

        /// <summary>
        /// convert back not implemented
        /// </summary>
        /// <param name="value">value being converted</param>
        /// <param name="targetType">target</param>
        /// <param name="parameter">parameter</param>
        /// <param name="culture">culture sensitive string conversion</param>
        /// <returns>null</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            return null;
        }



    }
}

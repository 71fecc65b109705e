/*
 * WPF value converter that turns a bool into Visible or Collapsed, optionally inverted by a "NOT"
 * parameter, and turns a Visibility value back into a bool.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace PriraVik.Desktop.Import.ODBCDatabase.Views
{
    public class VisibilityConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// A parameter of "not" in any letter case, with surrounding spaces trimmed, inverts the
        /// bool mapping: true with " not " gives Collapsed, and false gives Visible. Any other
        /// value type, including null, yields null.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                var tagNot = "";

                if (parameter != null)
                {
                    tagNot = parameter.ToString().ToUpper().Trim();
                }

                if (value is bool)
                {
                    if ((bool)value)
                    {
                        if (tagNot == "NOT") { return Visibility.Collapsed; }
                        return Visibility.Visible;
                    }

                    if (tagNot == "NOT") { return Visibility.Visible; }
                    return Visibility.Collapsed;                    
                }

                if (value is Visibility)
                {
                    switch ((Visibility)value)
                    {
                        // Hidden and Collapsed both map to false; Visible and any value outside
                        // the defined members map to true.
                        case Visibility.Hidden:
                        case Visibility.Collapsed:
                            return false;
                        case Visibility.Visible:
                        default:
                            return true;
                    }
                }
            }
            catch (Exception e)
            {
                // The message is read and discarded, and the method then falls through to return
                // null.
                e.Message.ToString();
            }
            return null;
        }

        /// <summary>
        /// Not Implemented method from IValueConverter
        /// </summary>
        /// <param name="value">The input object.</param>
        /// <param name="targetType">The output type.</param>
        /// <param name="parameter">The expecter parameter.</param>
        /// <param name="culture">The culture</param>
        /// <returns>Returns null.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}

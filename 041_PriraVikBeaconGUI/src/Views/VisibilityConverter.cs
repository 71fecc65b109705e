using PriraVik.Beacon.GUI.Models;
using System;
using System.Windows;
using System.Windows.Data;

namespace PriraVik.Beacon.GUI.Views
{
    /// <summary>
    /// This is the converter for visibility.  It can be used for reverse or normal visibility.  And will default to
    /// Visible if going to something other than a boolean.  Also can handle setting it back.
    /// </summary>
    public class VisibilityConverter : IValueConverter
    {
        #region Implementation of IValueConverter

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        /// <param name="value">The value produced by the binding source.</param><param name="targetType">The type of the binding target property.</param><param name="parameter">The converter parameter to use.</param><param name="culture">The culture to use in the converter.</param>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only a bool can become a Visibility here, and only when the target type is
            // Visibility. The parameter "NOT" in any letter case inverts the result.
            if (value is bool)
            {
                if (parameter != null && parameter.ToString().ToUpper() == "NOT")
                {
                    if (targetType == typeof (Visibility))
                    {
                        return (bool) value ? Visibility.Collapsed : Visibility.Visible;
                    }
                }
                else
                {
                    if (targetType == typeof (Visibility))
                    {
                        return (bool) value ? Visibility.Visible : Visibility.Collapsed;
                    }
                }
            }
            else if (value is Visibility)
            {
                // Only Collapsed and Visible map back to a bool. Hidden, or a bool target with any
                // other input, falls through to the default below.
                if (targetType == typeof (bool))
                {
                    switch ((Visibility) value)
                    {
                        case Visibility.Collapsed:
                            return false;
                        case Visibility.Visible:
                            return true;
                    }
                }
            }
            // Any input that no rule above matches gets Visibility.Visible, even when the target
            // type is bool.
            return Visibility.Visible;
        }

        /// <summary>
        /// The parameter is not read here, so a "NOT" binding converts back without the inversion.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is bool)
            {
                if (targetType == typeof (Visibility))
                {
                    return (bool) value ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            else if (value is Visibility)
            {
                if (targetType == typeof (bool))
                {
                    switch ((Visibility) value)
                    {
                        case Visibility.Collapsed:
                            return false;
                        case Visibility.Visible:
                            return true;
                    }
                }
            }
            return Visibility.Visible;
        }

        #endregion
    }
}

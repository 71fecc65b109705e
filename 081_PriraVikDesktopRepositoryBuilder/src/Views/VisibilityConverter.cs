using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PriraVik.Desktop.RepositoryBuilder.Views
{
    /// <seealso cref="System.Windows.Data.IValueConverter" />
    public class VisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A parameter of "NOT" in any letter case inverts the mapping. For example, true with
            // "not" gives Collapsed.
            bool invert = false;
            if (parameter != null && parameter.ToString().ToUpper() == "NOT")
            {
                invert = true;
            }
            // A bool maps to Visible or Collapsed only when the target is Visibility. A Visibility
            // maps to a bool only when the target is bool.
            if (value is bool)
            {
                if (targetType == typeof(Visibility))
                {
                    if ((bool)value)
                    {
                        if (invert)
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
                        if (invert)
                        {
                            return Visibility.Visible;
                        }
                        else
                        {
                            return Visibility.Collapsed;
                        }
                    }
                }
            }
            else if (value is Visibility)
            {
                if (targetType == typeof(bool))
                {
                    // Hidden has no case here, so it falls through to the final return.
                    switch ((Visibility)value)
                    {
                        case Visibility.Visible:
                            if (invert)
                            {
                                return false;
                            }
                            else
                            {
                                return true;
                            }
                        case Visibility.Collapsed:
                            if (invert)
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                    }
                }
            }
            // Every unmatched input returns Visible, even when the target type is bool. This
            // includes null, other types, Hidden, and a mismatched target type.
            return Visibility.Visible;
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // ConvertBack follows the same rules as Convert, keyed on the incoming value's type
            // and targetType. For a bool source bound TwoWay to Visibility, the Visibility branch
            // handles the way back.
            bool invert = false;
            if (parameter != null && parameter.ToString().ToUpper() == "NOT")
            {
                invert = true;
            }
            if (value is bool)
            {
                if (targetType == typeof(Visibility))
                {
                    if ((bool)value)
                    {
                        if (invert)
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
                        if (invert)
                        {
                            return Visibility.Visible;
                        }
                        else
                        {
                            return Visibility.Collapsed;
                        }
                    }
                }
            }
            else if (value is Visibility)
            {
                if (targetType == typeof(bool))
                {
                    switch ((Visibility)value)
                    {
                        case Visibility.Visible:
                            if (invert)
                            {
                                return false;
                            }
                            else
                            {
                                return true;
                            }
                        case Visibility.Collapsed:
                            if (invert)
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                    }
                }
            }
            // Unmatched input returns Visible here too, whatever type was requested.
            return Visibility.Visible;
        }
    }
}

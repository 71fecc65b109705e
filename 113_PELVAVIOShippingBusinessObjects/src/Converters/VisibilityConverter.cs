/*
 * Converts between bool and Visibility in either direction for WPF bindings. The branch is chosen
 * by the runtime type of the value and by the requested targetType. Any combination that is not
 * handled returns Visibility.Visible.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace PELVAVIO.Shipping.BusinessObjects.Converters
{
    public class VisibilityConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is bool)
            {
                // A parameter whose text upper-cases to NOT inverts the mapping. For example, true
                // with parameter "not" and target Visibility gives Collapsed, and false gives
                // Visible.
                if (parameter != null && parameter.ToString().ToUpper()=="NOT")
                {
                    if (targetType == typeof(Visibility))
                        return ((bool)value) ? Visibility.Collapsed : Visibility.Visible;
                }
                else
                {
                    if (targetType == typeof(Visibility))
                        return ((bool)value) ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            else if (value is Visibility)
            {
                if (targetType == typeof(bool))
                {
                    // Only Collapsed and Visible map to bool. Hidden breaks out to the final
                    // return, so the caller receives Visibility.Visible instead of a bool.
                    switch ((Visibility)value)
                    {
                        case Visibility.Collapsed:
                            return false;
                        case Visibility.Visible:
                            return true;
                        default:
                            break;
                    }
                }
            }
            return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Repeats Convert's mapping but never reads parameter, so no NOT inversion is applied
            // in this direction.
            if (value is bool)
            {
                if (targetType == typeof(Visibility))
                    return ((bool)value) ? Visibility.Visible : Visibility.Collapsed;
            }
            else if (value is Visibility)
            {
                if (targetType == typeof(bool))
                {
                    switch ((Visibility)value)
                    {
                        case Visibility.Collapsed:
                            return false;
                        case Visibility.Visible:
                            return true;
                        default:
                            break;
                    }
                }
            }
            return Visibility.Visible;
        }

        #endregion
    }
}

/*
 * Converts between bool and Visibility in either direction, and the parameter "NOT", in any case,
 * inverts the result. Convert and ConvertBack have the same body, so the direction is chosen by
 * the runtime value and target type, not by which method is called. For example, true with target
 * Visibility and parameter "not" gives Collapsed. Any other combination, including
 * Visibility.Hidden, falls through and returns Visibility.Visible, even when the target type is
 * bool.
 */
using PriraVik.Desktop.ModuleConfigurationRepair.Models;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace PriraVik.Desktop.ModuleConfigurationRepair.Views
{
    internal class VisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
                                                System.Globalization.CultureInfo culture)
        {
            bool not = false;
            if (parameter != null && parameter.ToString().ToUpper() == "NOT") not = true;
            if (value is bool)
            {
                if (targetType == typeof(Visibility))
                {
                    if ((bool)value)
                    {
                        if (not) return Visibility.Collapsed;
                        return Visibility.Visible;
                    }
                    if (not) return Visibility.Visible;
                    return Visibility.Collapsed;
                }
            }
            else if (value is Visibility)
            {
                if (targetType == typeof(bool))
                {
                    // Only Collapsed and Visible are matched here; Hidden falls through to the
                    // final return.
                    switch ((Visibility)value)
                    {
                        case Visibility.Collapsed:
                            if (not) return true;
                            return false;
                        case Visibility.Visible:
                            if (not) return false;
                            return true;
                    }
                }
            }
            // Returned for null values, unmatched types and Hidden.
            return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType,
                                                        object parameter, System.Globalization.CultureInfo culture)
        {
            bool not = false;
            if (parameter != null && parameter.ToString().ToUpper() == "NOT") not = true;
            if (value is bool)
            {
                if (targetType == typeof(Visibility))
                {
                    if ((bool)value)
                    {
                        if (not) return Visibility.Collapsed;
                        return Visibility.Visible;
                    }
                    if (not) return Visibility.Visible;
                    return Visibility.Collapsed;
                }
            }
            else if (value is Visibility)
            {
                if (targetType == typeof(bool))
                {
                    switch ((Visibility)value)
                    {
                        case Visibility.Collapsed:
                            if (not) return true;
                            return false;
                        case Visibility.Visible:
                            if (not) return false;
                            return true;
                    }
                }
            }
            // Same fallback as in Convert.
            return Visibility.Visible;
        }
    }
}

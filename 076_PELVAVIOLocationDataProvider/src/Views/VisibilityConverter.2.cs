/*
 * Converts a bool to Visibility and a Visibility to bool, in both directions. A "NOT" parameter
 * inverts the bool-to-Visibility mapping in Convert only. Every input or target type combination
 * not handled falls through to Visibility.Visible.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace PELVAVIO.Location.DataProvider.Views
{
    class VisibilityConverter : IValueConverter
    {
        public object Convert(object value,
                              Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool)
            {
                // The parameter is upper-cased before the comparison, so "not" and "Not" also
                // invert; for example, true with "not" gives Collapsed.
                if (parameter != null && parameter.ToString().ToUpper() == "NOT")
                {
                    if (targetType == typeof(System.Windows.Visibility))
                    {
                        if ((bool)value) //if true, then Not = False, so we want Collapse
                            return System.Windows.Visibility.Collapsed;
                        else
                            return System.Windows.Visibility.Visible;
                    }
                }
                else
                {
                    if (targetType == typeof(System.Windows.Visibility))
                    {
                        if ((bool)value)
                            return System.Windows.Visibility.Visible;
                        else
                            return System.Windows.Visibility.Collapsed;
                    }
                }
            }
            else if (value is System.Windows.Visibility)
            {
                if (targetType == typeof(bool))
                {
                    switch ((System.Windows.Visibility)value)
                    {
                        // Only Collapsed and Visible are matched; Hidden falls through and returns
                        // Visibility.Visible even though a bool was asked for.
                        case System.Windows.Visibility.Collapsed:
                            return false;
                        case System.Windows.Visibility.Visible:
                            return true;
                    }
                }
            }
            // Fallback for a null value, another value type, or a target type that matches neither
            // branch.
            return System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// The parameter is ignored here, so a binding that used "NOT" in Convert gets the plain
        /// mapping back, for example Visible to true.
        /// </summary>
        public object ConvertBack(object value,
                                  Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool)
            {
                if (targetType == typeof(System.Windows.Visibility))
                {
                    if ((bool)value)
                        return System.Windows.Visibility.Visible;
                    else
                        return System.Windows.Visibility.Collapsed;
                }
            }
            else if (value is System.Windows.Visibility)
            {
                if (targetType == typeof(bool))
                {
                    switch ((System.Windows.Visibility)value)
                    {
                        case System.Windows.Visibility.Collapsed:
                            return false;
                        case System.Windows.Visibility.Visible:
                            return true;
                    }
                }
            }
            // Same fallback as Convert: unmatched inputs produce Visibility.Visible.
            return System.Windows.Visibility.Visible;
        }
    }
}

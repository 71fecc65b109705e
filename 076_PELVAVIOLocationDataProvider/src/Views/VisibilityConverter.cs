/*
 * WPF value converter between bool and Visibility in both directions. Convert maps true to Visible
 * and false to Collapsed, or the reverse when the binding parameter is "not". ConvertBack maps the
 * same way but ignores the parameter. A value or target type that neither method handles falls
 * through to Visibility.Visible.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PELVAVIO.Location.DataProvider.Views
{
    internal class VisibilityConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool)
            {
                // Upper-casing the parameter lets "not", "Not" or "NOT" all select the inverted
                // mapping.
                if ((parameter != null) && (parameter.ToString().ToUpper() == "NOT"))
                {

                    if (targetType == typeof(Visibility))
                    {
                        if ((bool)value == true)
                        { return Visibility.Collapsed; }
                        else
                            { return Visibility.Visible; }
                    }
                }
                else if (targetType == typeof(Visibility))
                {
                    if ((bool)value == true)
                        return Visibility.Visible;
                    else
                        return Visibility.Collapsed;
                }


            }
            else if (value is Visibility)
            {
                // The parameter plays no part in this branch. Visibility.Hidden matches no case
                // and ends at the fallback below.
                if (targetType == typeof(bool))
                {
                    Visibility val = (Visibility)value;
                    switch (val)
                    {
                        case Visibility.Visible:
                            return true;

                        case Visibility.Collapsed:
                            return false;
                    }
                }
            }
            // Fallback for unmatched input, such as a null value or a bool bound to a target that
            // is not Visibility, with or without "not".
            return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool)
            {
                if (targetType == typeof(Visibility))
                {
                    if ((bool)value == true)
                        return Visibility.Visible;
                    else
                        return Visibility.Collapsed;
                }
            }
            else if (value is Visibility)
            {
                if (targetType == typeof(bool))
                {
                    // As in Convert, Hidden matches no case and returns Visible from the fallback.
                    Visibility val = (Visibility)value;
                    switch (val)
                    {
                        case Visibility.Visible:
                            return true;

                        case Visibility.Collapsed:
                            return false;
                    }
                }
            }
            return Visibility.Visible;
        }
    }
}

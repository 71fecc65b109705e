/*
 * Converts between bool and Visibility in both directions, with an optional "NOT" parameter that
 * inverts the mapping. Convert and ConvertBack share identical logic, so the runtime type of the
 * value and the requested targetType pick the direction, not which method runs. A bool maps only
 * when targetType is exactly Visibility, and a Visibility maps only when targetType is exactly
 * bool. Every other combination, including Hidden, null values or mismatched targets, falls
 * through to Visibility.Visible.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows;

namespace PriraVik.Desktop.UserProfiles.GUI.Views
{
    class VisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Example: value true with parameter "not" and target Visibility gives Collapsed; value
        /// Visibility.Collapsed with no parameter and target bool gives false.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // ret records inversion. ToUpper makes the comparison ignore case, so "not" and "Not"
            // both invert, while null or any other text keeps the plain mapping.
            bool ret = false;
            if (parameter != null)
            {
                if (parameter.ToString().ToUpper() == "NOT")
                {
                    ret = true;
                }
            }

            // targetType must equal typeof(Visibility) exactly; a target such as object skips the
            // mapping and reaches the fallback below.
            if (value is bool)
            {
                if (targetType == typeof(Visibility))
                {
                    if ((bool)value)
                    {
                        if (ret == true)
                            return Visibility.Collapsed;
                        else
                            return Visibility.Visible;
                    }
                    else
                    {
                        if (ret == true)
                            return Visibility.Visible;
                        else
                            return Visibility.Collapsed;
                    }
                }
            }
            else if (value is Visibility)
            {
                // Only Collapsed and Visible have cases, so Hidden leaves the switch and reaches
                // the fallback return.
                if (targetType == typeof(bool))
                {
                    switch ((Visibility)value)
                    {
                        case Visibility.Collapsed:
                            if (ret == true)
                                return true;
                            else
                                return false;
                        case Visibility.Visible:
                            if (ret == true)
                                return false;
                            else
                                return true;
                    }
                }
            }

            // Fallback for every unmatched input, returned even when a bool target was requested.
            return Visibility.Visible;
        }

        /// <summary>
        /// Same body as Convert. Here targetType is the binding source type, so a Visibility
        /// flowing back produces a bool only when the source is typed bool.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool ret = false;
            if (parameter != null)
            {
                if (parameter.ToString().ToUpper() == "NOT")
                {
                    ret = true;
                }
            }

            if (value is bool)
            {
                if (targetType == typeof(Visibility))
                {
                    if ((bool)value)
                    {
                        if (ret == true)
                            return Visibility.Collapsed;
                        else
                            return Visibility.Visible;
                    }
                    else
                    {
                        if (ret == true)
                            return Visibility.Visible;
                        else
                            return Visibility.Collapsed;
                    }
                }
            }
            else if (value is Visibility)
            {
                if (targetType == typeof(bool))
                {
                    switch ((Visibility)value)
                    {
                        case Visibility.Collapsed:
                            if (ret == true)
                                return true;
                            else
                                return false;
                        case Visibility.Visible:
                            if (ret == true)
                                return false;
                            else
                                return true;
                    }
                }
            }

            // Unmatched inputs on the way back also yield Visibility.Visible rather than
            // Binding.DoNothing.
            return Visibility.Visible;
        }
    }
}

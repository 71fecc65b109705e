/*
 * Converts between bool and Visibility for WPF bindings in either direction. The direction is
 * chosen from targetType rather than from which method is called, so Convert and ConvertBack
 * behave identically. A converter parameter of "NOT", in any letter case, inverts the mapping.
 * Without it, true maps to Visible and false to Collapsed, and Visible maps to true and Collapsed
 * to false.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PriraVik.Desktop.Rating.Views
{
    class VisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool not = false;
            // The parameter is compared after ToUpper, so "not", "Not" and "NOT" all invert; any
            // other value, or null, leaves the mapping direct.
            if(parameter != null && parameter.ToString().ToUpper() == "NOT")
            {
                not = true;
            }
            if (value is bool)
            {
                if (targetType == typeof(Visibility))
                {
                    if ((bool)value == true)
                    {
                        // Example: value true with parameter "not" returns Collapsed, which hides
                        // the element when the flag is set.
                        if(not == true)
                        {
                            return Visibility.Collapsed;
                        }
                        return Visibility.Visible;
                    }
                    else
                    {
                        if(not == true)
                        {
                            return Visibility.Visible;
                        }
                        return Visibility.Collapsed;
                    }
                }
            }
            else if(value is Visibility && targetType == typeof(bool))
            {
                Visibility v = (Visibility)value;
                // Only Visible and Collapsed are mapped; Hidden matches neither branch and falls
                // through to the final return.
                if(v == Visibility.Visible)
                {
                    if(not == true)
                    {
                        return false;
                    }
                    return true;
                }
                else if(v == Visibility.Collapsed)
                {
                    if(not == true)
                    {
                        return true;
                    }
                    return false;
                }
            }
            // Every unmatched case ends here and yields Visibility.Visible. That includes null,
            // Hidden, a bool with a non-Visibility target and a Visibility with a non-bool target.
            return Visibility.Visible;
        }

        /// <summary>
        /// Same body as Convert: a bool value with a Visibility target yields Visibility, and a
        /// Visibility value with a bool target yields bool, so a two-way binding gets its reverse
        /// mapping only through the targetType passed in.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool not = false;
            if (parameter != null && parameter.ToString().ToUpper() == "NOT")
            {
                not = true;
            }
            if (value is bool)
            {
                if (targetType == typeof(Visibility))
                {
                    if ((bool)value == true)
                    {
                        if (not == true)
                        {
                            return Visibility.Collapsed;
                        }
                        return Visibility.Visible;
                    }
                    else
                    {
                        if (not == true)
                        {
                            return Visibility.Visible;
                        }
                        return Visibility.Collapsed;
                    }
                }
            }
            else if (value is Visibility && targetType == typeof(bool))
            {
                Visibility v = (Visibility)value;
                if (v == Visibility.Visible)
                {
                    if (not == true)
                    {
                        return false;
                    }
                    return true;
                }
                else if (v == Visibility.Collapsed)
                {
                    if (not == true)
                    {
                        return true;
                    }
                    return false;
                }
            }
            // As in Convert, any unmatched input returns Visibility.Visible.
            return Visibility.Visible;
        }
    }
}

/*
 * Converts between bool and Visibility for WPF bindings in either direction, and a "NOT" parameter
 * inverts the mapping. Convert and ConvertBack run the same checks: bool to Visibility when the
 * target type is Visibility, and Visibility to bool when the target type is Boolean. Every other
 * case returns Visibility.Visible.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;

namespace PriraVik.Desktop.RateValidation.Views
{
    class VisibilityConverter : IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            bool ret = false;
            // Any parameter whose ToString gives "not" in any letter case turns on inversion; a
            // null or different parameter keeps the plain mapping.
            if (parameter != null)
            {
                if (parameter.ToString().ToUpper() == "NOT")
                {
                    ret = true;
                }
            }

            if (value is Boolean)
            {
                if (targetType == typeof(Visibility))
                {
                    // Example: value true with parameter "Not" sets ret to true and returns
                    // Collapsed; value false with no parameter returns Collapsed.
                    if ((Boolean)value)
                    {
                        if (ret)
                        {
                            return Visibility.Collapsed;
                        }

                        return Visibility.Visible;
                    }
                    else
                    {
                        if (ret)
                        {
                            return Visibility.Visible;
                        }

                        return Visibility.Collapsed;
                    }
                }
            }

            //How if visibilty - reverse thr flags
            if (value is Visibility && targetType == typeof(Boolean))
            {
                // Only Visible and Collapsed are mapped here; Hidden, like a bool whose target
                // type isn't Visibility, falls through to the final return.
                Visibility v = ((Visibility)value);
                if (v == Visibility.Visible)
                {
                    if (ret)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else if (v == Visibility.Collapsed)
                {
                    if (ret)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            // The fallback is Visibility.Visible even when Boolean was the requested type, and it
            // also covers a null value.
            return Visibility.Visible;
        }

        /// <summary>
        /// Takes the same branches as Convert, so a bool becomes Visibility when Visibility is
        /// requested and a Visibility becomes bool when Boolean is requested, whichever direction
        /// the binding runs.
        /// </summary>
        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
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
                        if (ret)
                        {
                            return Visibility.Collapsed;
                        }

                        return Visibility.Visible;
                    }
                    else
                    {
                        if (ret)
                        {
                            return Visibility.Visible;
                        }

                        return Visibility.Collapsed;
                    }
                }
            }

            //How if visibilty - reverse thr flags
            if (value is Visibility && targetType == typeof(Boolean))
            {
                // As in Convert, Hidden matches neither branch and ends at the Visibility.Visible
                // fallback rather than a bool.
                Visibility v = (Visibility)(value);
                if (v == Visibility.Visible)
                {
                    if (ret)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else if (v == Visibility.Collapsed)
                {
                    if (ret)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return Visibility.Visible;
        }
    }
}

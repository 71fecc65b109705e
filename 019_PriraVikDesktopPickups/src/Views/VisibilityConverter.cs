/*
 * Converts between bool and Visibility in either direction, and a "NOT" parameter inverts the
 * result. Convert and ConvertBack apply the same mapping, chosen by the runtime type of the value
 * and by the requested target type. So one instance serves a two-way binding of a bool source to a
 * Visibility target. For example, true with "NOT" gives Collapsed, and Visible with "NOT"
 * converted to bool gives false.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace PriraVik.Desktop.Pickups.Views
{
    internal class VisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool notCondition = false;

            // The parameter is upper-cased before the comparison, so "not" and "Not" also invert.
            // Any other parameter is ignored.
            if (parameter != null && parameter.ToString().ToUpper() == "NOT")
                notCondition = true;

            if (value is bool)
            {
                // Only Visible and Collapsed are produced here, never Hidden.
                if (targetType == typeof(Visibility))
                {
                    if ((bool)value)
                    {
                        if (notCondition)
                            return Visibility.Collapsed;
                        else
                            return Visibility.Visible;
                    }
                    else
                    {
                        if (notCondition)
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
					// Visibility.Hidden matches neither case and falls through to the final
					// return.
					switch((Visibility)value)
					{
						case Visibility.Collapsed:
                        if (notCondition)
                            return true;
                        else
                            return false;

						case Visibility.Visible:
                        if (notCondition)
                            return false;
                        else
                            return true;
					}
				}
            }

            // Every other combination, such as a null value, an unexpected target type or Hidden,
            // yields Visibility.Visible, even when bool was requested.
            return Visibility.Visible;
        }

        /// <summary>
        /// In a two-way binding the value arriving here is usually the Visibility from the target,
        /// and targetType is bool, so the Visibility branch does the work.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool notCondition = false;

            if (parameter != null && parameter.ToString().ToUpper() == "NOT")
                notCondition = true;

            if (value is bool)
            {
                if (targetType == typeof(Visibility))
                {
                    if ((bool)value)
                    {
                        if (notCondition)
                            return Visibility.Collapsed;
                        else
                            return Visibility.Visible;
                    }
                    else
                    {
                        if (notCondition)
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
					switch((Visibility)value)
					{
						case Visibility.Collapsed:
                        if (notCondition)
                            return true;
                        else
                            return false;

						case Visibility.Visible:
                        if (notCondition)
                            return false;
                        else
                            return true;
					}
				}
            }
            
            // This has the same fallback as Convert: Visibility.Visible for any other input.
            return Visibility.Visible;
        }
    }
}

namespace PriraVik.Desktop.Locator.Views
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    /// Converts both ways between bool and Visibility. It supports only those two types and never
    /// returns Hidden.
    /// </summary>
    class VisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Converts the specified value.
        /// </summary>
        /// <param name="value">The value. Supports only boolean and Visibility.</param>
        /// <param name="targetType">Support only boolean and Visibility.</param>
        /// <param name="parameter">If the value is NOT then logic is flipped. NOT is the only parameter that is valid.</param>
        /// <param name="culture">Not supported.</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool)
            {
                // The NOT check ignores case, so "not" also flips the result. Any other parameter
                // is treated like no parameter.
                if (parameter != null && parameter.ToString().ToUpper() == "NOT")
                {
                    // A bool bound to a target other than Visibility skips both branches and ends
                    // at the fallback below.
                    if (targetType == typeof(Visibility))
                    {
                        if ((bool)value == true)
                            return Visibility.Collapsed;
                        else
                            return Visibility.Visible;
                    }
                }
                else
                {
                    if (targetType == typeof(Visibility))
                    {
                        if ((bool)value == true)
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
                    // Hidden has no case here, so it falls through to the fallback.
                    switch ((Visibility)value)
                    {
                        case Visibility.Collapsed:
                            {
                                return false;
                            }
                        case Visibility.Visible:
                            {
                                return true;
                            }
                    }
                }
            }

            // Every unsupported value, target type or Hidden lands here and yields
            // Visibility.Visible, even when the target is bool.
            return Visibility.Visible;
        }

        /// <summary>
        /// Convert value back the the [Not] supported states, bool and Visibility.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Visibility or bool</param>
        /// <param name="parameter">not currently supported</param>
        /// <param name="culture">not currently supported</param>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This mirrors Convert without the NOT flip; the parameter is not read.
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
                    switch ((Visibility)value)
                    {
                        case Visibility.Collapsed:
                            {
                                return false;
                            }
                        case Visibility.Visible:
                            {
                                return true;
                            }
                    }
                }
            }

            // This is the same Visible fallback as Convert for every unsupported combination.
            return Visibility.Visible;
        }
    }
}

namespace PriraVik.Desktop.AddressVerification.Views
{
    using System;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    /// Converts between a bool and a visibility value.
    /// </summary>
    public class VisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Convert a property value sent from the view model
        /// to the visibility value in the view
        /// </summary>
        /// <param name="value">The bound (original) value from the view model
        /// </param>
        /// <param name="targetType">The type of the view's visibility property object
        /// </param>
        /// <param name="parameter">Extra piece of data sent via binding.
        /// Use this to specify a visibility value if the bound value is true.
        /// The other value will be the opposite value.
        /// </param>
        /// <param name="culture">This parameter is not used.
        /// </param>
        /// <returns>The converted object that is sent to the view</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool not = false;
            // Only "NOT", compared case-insensitively, inverts the mapping; any other parameter is
            // ignored. For example, true with parameter "not" gives Collapsed.
            if (parameter != null && parameter.ToString().ToUpper() == "NOT")
                not = true;
            
            // The direction of the conversion is chosen by the runtime type of value together with
            // targetType. A bool becomes a Visibility, and a Visibility becomes a bool.
            if (value is bool)
            {
                if (targetType == typeof(Visibility))
                {
                    if ((bool)value)
                    {
                        if (not)
                            return Visibility.Collapsed;
                        else
                            return Visibility.Visible;
                    }
                    else
                    {
                        if (not)
                            return Visibility.Visible;
                        else
                            return Visibility.Collapsed;
                    }
                }
            }
            else if (value is System.Windows.Visibility)
            {
                // Only Collapsed and Visible are handled here. Hidden falls through to the final
                // return.
                if (targetType == typeof(bool))
                {
                    switch ((Visibility)value)
                    {
                        case Visibility.Collapsed:
                            if (not)
                                return true;
                            else
                                return false;
                        case Visibility.Visible:
                            if (not)
                                return false;
                            else
                                return true;
                    }
                }
            }
            // Every unmatched input ends here: null, another type, a targetType that does not fit,
            // or Hidden. It yields Visibility.Visible even when a bool was requested.
            return Visibility.Visible;
        }

        /// <summary>
        /// Converts a visibility value sent from the view
        /// to the bound target value in the view model
        /// </summary>
        /// <param name="value">The bound (original) value from the view
        /// </param>
        /// <param name="targetType">The type of the bound property
        /// from the view to be updated in the ViewModel
        /// </param>
        /// <param name="parameter">Extra piece of data sent via binding.
        /// Use this to specify a visibility value if the bound value is true.
        /// The other value will be the opposite value.
        /// </param>
        /// <param name="culture">This parameter is not used.
        /// </param>
        /// <returns>The converted object that is sent to the bound
        /// ViewModel Property</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // ConvertBack applies exactly the same mapping as Convert. Which way a value converts
            // depends on value and targetType, not on which method is called.
            bool not = false;
            if (parameter != null && parameter.ToString().ToUpper() == "NOT")
                not = true;
            
            if (value is bool)
            {
                if (targetType == typeof(Visibility))
                {
                    if ((bool)value)
                    {
                        if (not)
                            return Visibility.Collapsed;
                        else
                            return Visibility.Visible;
                    }
                    else
                    {
                        if (not)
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
                            if (not)
                                return true;
                            else
                                return false;
                        case Visibility.Visible:
                            if (not)
                                return false;
                            else
                                return true;
                    }
                }
            }
            // Same fallback as Convert: any unmatched input yields Visibility.Visible.
            return Visibility.Visible;
        }
    }
}

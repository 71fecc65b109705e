using System;

namespace PriraVik.Desktop.Shipping.Views
{
    /// <summary>The enum boolean converter.</summary>
    public class EnumBooleanConverter : System.Windows.Data.IValueConverter
    {
        #region IValueConverter Members

        /// <summary>The convert.</summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The System.Object.</returns>
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A non-string parameter, such as an x:Static enum value, yields UnsetValue, so the
            // binding uses its FallbackValue or the target's default.
            string parameterString = parameter as string;
            if (parameterString == null)
                return System.Windows.DependencyProperty.UnsetValue;

            // The value must be non-null. A value that names no defined member, such as a combined
            // flags value, leaves the radio button unset.
            if (System.Enum.IsDefined(value.GetType(), value) == false)
                return System.Windows.DependencyProperty.UnsetValue;

            // The parameter must name a member of the value's enum type, or Parse throws. Value B
            // with parameter "B" gives true; with "A" it gives false.
            object parameterValue = System.Enum.Parse(value.GetType(), parameterString);

            return parameterValue.Equals(value);
        }

        /// <summary>The convert back.</summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The System.Object.</returns>
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string parameterString = parameter as string;
            if (parameterString == null)
                return System.Windows.DependencyProperty.UnsetValue;

            // An unchecked button leaves the source as it is.
            if (value is bool && (bool)value == false)
                return System.Windows.Data.Binding.DoNothing;

            // The target type must be the enum type of the bound source.
            return System.Enum.Parse(targetType, parameterString);
        }

        #endregion
    }
}

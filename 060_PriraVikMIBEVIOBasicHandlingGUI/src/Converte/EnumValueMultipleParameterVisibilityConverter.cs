namespace PriraVik.MIBEVIO.BasicHandling.GUI.Converte
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    /// Shows the element when the enum's name equals any entry in the comma-separated parameter.
    /// For example, parameter "Air, Ground" with value Ground gives Visible.
    /// </summary>
    public class EnumValueMultipleParameterVisibilityConverter : IValueConverter
    {
        #region Object Methods

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Ensure were actually dealing with an Enum and that a useable parameter has been provided
            if (value != null && parameter != null && value is System.Enum)
            {
                // create storage values for both passed in value and passed in parameter
                string parameterValue = value.ToString();
                // The comparison is case-sensitive. A combined flags value such as "A, B" never
                // matches, because the parameter is split into single names.
                string parameterValues = parameter.ToString();

                // we can safely split the parameter value here since we know its a string, separation is via a comma (dont use commas in your enum names)
                foreach (string item in parameterValues.Split(','))
                {
                    // compare the values, we trim incase of mistakes
                    if (parameterValue.Equals(item.Trim()))
                        return Visibility.Visible;
                }
            }

            // 99% of the time we want hidden for false, so its default
            return Visibility.Collapsed;
        }
        /// <summary>
        /// Returning null here means a two-way binding would push null back to the source.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // dont need converting back in this example since its one way in nature
            return null;
        }

        #endregion 
    }
}

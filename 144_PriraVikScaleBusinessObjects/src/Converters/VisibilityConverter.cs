/*
 * A WPF value converter whose Convert method works in two directions. A boolean becomes a
 * Visibility, and the mapping is inverted when the parameter reads "NOT". A Visibility becomes a
 * boolean. Every other input gives null. ConvertBack returns null for every input.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace PriraVik.Scale.BusinessObjects.Converters
{

    public class VisibilityConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Converts the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string strParam = "";
                if (parameter != null)
                {
                    // The parameter is upper-cased and trimmed, so "not", "Not" and " NOT " all
                    // select the inverted mapping. Any other parameter text, or none, gives the
                    // normal mapping.
                    strParam = parameter.ToString().ToUpper().Trim();
                }

                // Worked cases: true with no parameter gives Visible, and true with "NOT" gives
                // Collapsed. False with no parameter gives Collapsed, and false with "NOT" gives
                // Visible.
                if (value is Boolean)
                {
                    if ((Boolean)value == true)
                    {
                        if (strParam == "NOT")
                            return Visibility.Collapsed;
                        else
                            return Visibility.Visible;
                    }
                    else
                    {
                        if (strParam == "NOT")
                            return Visibility.Visible;
                        else
                            return Visibility.Collapsed;
                    }
                }
                else if (value is Visibility)
                {
                    // Here both Hidden and Collapsed map to false and only Visible maps to true.
                    // This branch does not look at the "NOT" parameter.
                    switch (((Visibility)value))
                    {
                        case Visibility.Hidden:
                        case Visibility.Collapsed:
                            return false;
                        default:
                            return true;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is discarded and control falls through to the null return below.
                ex.Message.ToString();
            }

            // Reached for a null value, a value of any type other than Boolean or Visibility, or
            // after a caught exception.
            return null;
        }

        /// <summary>
        /// Converts the back.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        #endregion

    }
}

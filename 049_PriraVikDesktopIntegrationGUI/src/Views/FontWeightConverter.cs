using System.Windows.Data;
using System;
using System.Windows;

namespace PriraVik.Desktop.Integration.GUI.Views
{
    /// <summary>
    /// clase para convertir valores booleanos a fuentes
    /// </summary>
    public class FontWeightConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// convierte un valor booleano a una fuente
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // True gives ExtraBold. False, null or any value that is not a bool gives Normal, so
            // the binding always receives a valid FontWeight.
            try
            {
                if (value is bool)
                {
                    if ((bool)value)
                        return FontWeights.ExtraBold;
                    else
                        return FontWeights.Normal;
                }
            }
            catch (Exception Ex)
            {
                Ex.Message.ToString();
            }
            // This is the default for every input that is not a bool.
            return FontWeights.Normal;
        }
        /// <summary>
        /// convierte un valor booleano a una fuente
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // This mirrors Convert and returns a FontWeight rather than a bool, so a two-way
            // binding would get a weight back, not the original flag.
            try
            {
                if (value is bool)
                {
                    if ((bool)value)
                        return FontWeights.ExtraBold;
                    else
                        return FontWeights.Normal;
                }
            }
            catch (Exception Ex)
            {
                Ex.Message.ToString();
            }
            // This is the default for every input that is not a bool.
            return FontWeights.Normal;

        }

        #endregion
    }
}

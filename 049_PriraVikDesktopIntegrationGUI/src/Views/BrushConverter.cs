/*
 * Maps a bool binding value to a brush: true gives a newly built, fully opaque SolidColorBrush,
 * and false or any non-bool value gives the shared Brushes.Black. ConvertBack applies the same
 * mapping.
 */
using System.Windows.Data;
using System;
using System.Windows.Media;

namespace PriraVik.Desktop.Integration.GUI.Views
{
    /// <summary>
    /// clase para convertir valores booleanos a brushes
    /// </summary>
    public class BrushConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A new brush is created on every call, so each true result is a separate instance;
            // alpha 255 makes it fully opaque.
            SolidColorBrush brushChanged = new SolidColorBrush(Color.FromArgb(255, 102, 0, 153));
            
            try
            {
                // Null, strings and other non-bool values skip this block and fall through to
                // black at the end.
                if (value is bool)
                {
                    if ((bool)value)
                        return brushChanged;
                    else
                        return Brushes.Black;
                }
            }
            catch (Exception Ex)
            {
                Ex.Message.ToString();
            }

            return Brushes.Black;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            SolidColorBrush brushChanged = new SolidColorBrush(Color.FromArgb(255, 102, 0, 153));

            try
            {
                if (value is bool)
                {
                    if ((bool)value)
                        return brushChanged;
                    else
                        return Brushes.Black;
                }
            }
            catch (Exception Ex)
            {
                Ex.Message.ToString();
            }
            return Brushes.Black;
        }

        #endregion
    }
}

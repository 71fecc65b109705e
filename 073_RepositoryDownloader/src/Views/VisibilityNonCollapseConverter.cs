/*
 * Follows the same bool-to-Visibility mapping as VisibilityConverter, except that the off state is
 * Hidden rather than Collapsed, so the element still keeps its space in the layout; "NOT" swaps
 * which bool value shows it.
 */
using System;
using System.Windows;
using System.Windows.Data;


namespace RepositoryDownloader.Views
{

    public class VisibilityNonCollapseConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string paraAdd = "";
                // The parameter is upper-cased and trimmed, so "not" or " NOT " both invert it;
                // with NOT, true gives Hidden and false gives Visible.
                if (parameter != null)
                    paraAdd = parameter.ToString().ToUpper().Trim();

                // If value is a bool, then return 
                // Visibility.  If value is a Visibility, 
                // then return bool.
                if (value is bool)
                {
                    if ((bool)value == true)
                    {
                        if (paraAdd == "NOT")
                            return Visibility.Hidden;
                        else
                            return Visibility.Visible;
                    }
                    else
                    {
                        if (paraAdd == "NOT")
                            return Visibility.Visible;
                        else
                            return Visibility.Hidden;
                    }
                }
                // Handles the reverse direction inside Convert: Visibility values become bool
                // regardless of the parameter, with Hidden and Collapsed both reading as false.
                if (value is Visibility)
                {
                    Visibility vis = (Visibility)value;
                    switch (vis)
                    {
                        case Visibility.Visible: return true;
                        case Visibility.Collapsed: return false;
                        case Visibility.Hidden: return false;
                        default: return true;
                    }

                }
            }
            catch (Exception ex)
            {
                string exS = ex.Message.ToString();
            }
            // Null, or a value of any other type, produces null.
            return null;
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            // There is no conversion back to the source; the result is null.
            return null;
        }


        #endregion
    }
}

/*
 * Converts between bool and WPF Visibility for bindings, choosing the direction from the runtime
 * type of the value; a "NOT" parameter inverts the bool mapping, and the off state is Collapsed.
 */
using System;
using System.Windows;
using System.Windows.Data;


namespace RepositoryDownloader.Views
{

    public class VisibilityConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string paraAdd = "";
                // Case and surrounding spaces are ignored, so " not " counts as NOT; any other
                // parameter text keeps the plain mapping, where true gives Visible.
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
                            return Visibility.Collapsed;
                        else
                            return Visibility.Visible;
                    }
                    else
                    {
                        if (paraAdd == "NOT")
                            return Visibility.Visible;
                        else
                            return Visibility.Collapsed;
                    }
                }
                // A Visibility input goes back to bool and ignores the parameter: only Visible
                // gives true, while Collapsed and Hidden both give false.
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
            // Reached for null or for any value that is neither bool nor Visibility.
            return null;
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            // Binding back to the source always yields null.
            return null;
        }


        #endregion
    }
}

/*
 * WPF converter whose Convert works in both directions: a bool becomes a Visibility, and a
 * Visibility becomes a bool. The parameter "NOT" is compared after trimming and upper-casing, and
 * it inverts the bool mapping, so true with " not" gives Collapsed. Values of any other type, or
 * an exception during conversion, fall through to null. ConvertBack always returns null.
 */
using System;
using System.Windows.Data;
using System.Windows;


namespace PriraVik.Client.Infrastructure.Converters
{
    public class VisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {

                // Stays empty when no parameter is given, so the plain mapping applies.
                string s = "";

                if (parameter != null)
                    s = parameter.ToString().ToUpper().Trim();

                if (value is bool)
                {
                    if ((bool)value)
                    {
                        if (s == "NOT") return Visibility.Collapsed;
                        return Visibility.Visible;
                    }
                    else
                    {
                        if (s == "NOT") return Visibility.Visible;
                        return Visibility.Collapsed;
                    }
                }

                if (value is Visibility)
                {
                    Visibility visibility = ((Visibility)value);
                    // Hidden and Collapsed both read as false, and only Visible reads as true; the
                    // parameter plays no part in this direction.
                    switch (visibility)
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
                string s = ex.Message.ToString(); 
            }

            return null;
        }


        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }


    }
}

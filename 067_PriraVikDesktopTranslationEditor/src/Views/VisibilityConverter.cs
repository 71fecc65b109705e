/*
 * Converts WPF binding values between bool and Visibility. A bool becomes Visible or Collapsed,
 * flipped when the converter parameter reads NOT, and a Visibility value becomes a bool. Any other
 * input returns null.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{
  public class VisibilityConverter : IValueConverter
  {

    #region IValueConverter Members

    public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
    {
      try
      {
        string inverse = "";
        // The parameter is upper-cased and trimmed, so "not" or " Not " also inverts. A null
        // parameter leaves inverse empty, so nothing is inverted.
        if ( parameter != null )
          inverse = parameter.ToString( ).ToUpper( ).Trim( );

        if ( value is bool )
        {

          if ( ( bool ) value )
          {
            // For example, true with parameter "NOT" gives Collapsed, and true with no parameter
            // gives Visible.
            if ( inverse == "NOT" )
              return Visibility.Collapsed;
            else
              return Visibility.Visible;
          }
          else
          {
            if ( inverse == "NOT" )
              return Visibility.Visible;
            else
              return Visibility.Collapsed;
          }
        }
        else if ( value is Visibility )
        {
          Visibility lValue = ( Visibility ) value;
          // Visible gives true; Hidden and Collapsed give false.
          return ( lValue != Visibility.Hidden && lValue != Visibility.Collapsed );
        }

      }
      catch ( Exception ExVis )
      {
        // An exception from the conversion falls through to the null return below.
        string lstr = ExVis.Message.ToString( );
      }

      return null;
    }

    /// <summary>
    /// Converting back always returns null, whatever the input.
    /// </summary>
    public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
    {
      return null;
    }

    #endregion

  }
}

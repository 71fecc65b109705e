/*
 * Returns Visible when the bound ShipmentAddMethod equals the enum member named by the converter
 * parameter, and Collapsed when it does not. A null parameter or a value of another type gives
 * null, and ConvertBack always returns null.
 */
using PriraVik.Beacon.BusinessObjects;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PriraVik.Beacon.GUI.Views
{
    public class ShipmentEntryConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (parameter == null)
                return null;
            else
            {
                if (value is ShipmentAddMethod)
                {
                    ShipmentAddMethod sm = (ShipmentAddMethod)value;
                    ShipmentAddMethod pm = ShipmentAddMethod.None;
                    // If parsing fails, TryParse sets pm to the enum's default value rather than
                    // leaving None, so an unrecognised parameter matches that default.
                    Enum.TryParse<ShipmentAddMethod>(parameter.ToString(), out pm);
                    if (sm == pm)
                        return Visibility.Visible;
                    else
                        return Visibility.Collapsed;
                }
                else
                    return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

    }
}

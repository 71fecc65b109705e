/*
 * Makes an EDI setting's control visible only when the setting's DisplayType equals the control
 * type named by the converter parameter; otherwise the control is collapsed.
 */
using System;
using System.Windows;
using System.Windows.Data;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.GUI.ViewModels;

namespace PELVAVIO.Shipping.GUI.Views
{
    public class EDISettingVisiblityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value or parameter returns null, leaving the target property without a
            // converted value.
            if (value == null || parameter == null)
                return null;

            EDISettingControlType hide = default(EDISettingControlType);

            // If the parameter names no EDISettingControlType member, TryParse leaves hide at the
            // enum default, so only settings of that default type are shown.
            Enum.TryParse(parameter.ToString(), out hide);

            // Values that are not an EDISetting pass through unchanged.
            if (value is EDISetting)
            {
                EDISetting setting = (EDISetting)value;

                if (setting.DisplayType == hide)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
            else
                return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}

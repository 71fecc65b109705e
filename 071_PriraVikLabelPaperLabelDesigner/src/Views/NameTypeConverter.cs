// Used by EditItemPopupViewModel, which turns the edited object into the popup caption with
// it.
using System;
using System.Windows.Data;
using PriraVik.Label.PaperLabel;

namespace PriraVik.Label.PaperLabelDesigner.Views
{
    /// <summary>
    /// Display name of a label object's type: the designer's name for an item ("Text", "Barcode",
    /// ...), otherwise the class name (Borders, Colors, Fontz ...); null gives "".
    /// </summary>
    public class NameTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return "";
            string name;
            if (EnumDictionary.designerItems.TryGetValue(value.GetType(), out name))
                return name;
            return value.GetType().Name;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}

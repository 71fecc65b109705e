// The label model's Colour notes that XAML reaches its colours through a converter; this one is
// for the item templates: a label Colour, or the item itself via
// its Self property, becomes a WPF brush.
using System;
using System.Windows.Data;
using System.Windows.Media;
using PriraVik.Label.PaperLabel;

namespace PriraVik.Label.PaperLabelDesigner.Views
{
    public class ColourBrushConverter : IValueConverter
    {
        /// <summary>A value that is no Colour gives a transparent brush.</summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Colour c = value as Colour;
            if (c == null)
                return Brushes.Transparent;
            return ColorConverters.ConvertBrush(c);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}

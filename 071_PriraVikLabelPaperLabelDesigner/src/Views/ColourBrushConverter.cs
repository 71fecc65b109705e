// The converter through which the item templates (LabelItemTemplates) reach the label model's
// colours from XAML: a label Colour, or the Colour itself via its Self property, becomes a WPF
// brush.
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

using System;
using System.Linq;
using System.Windows.Media;

namespace PriraVik.Label.PaperLabel
{
    /// <summary>
    /// We need to convert from WPF colors to our real colors
    /// </summary>
    public static class ColorConverters
    {
        /// <summary>
        /// Converts Windows.Media color object to our internal labelling color object
        /// </summary>
        public static Colour Convert(System.Windows.Media.Color color)
        {
            // Alpha and the three colour channels copy one to one, so converting there and back
            // gives the same values.
            return new Colour(color.A, color.R, color.G, color.B);
        }

        /// <summary>
        /// Converts our internal label color object to WPF color object
        /// </summary>
        public static System.Windows.Media.Color Convert(Colour colour)
        {
            return System.Windows.Media.Color.FromArgb(colour.A, colour.R, colour.G, colour.B);
        }

        /// <summary>
        /// Builds a new brush on every call.
        /// </summary>
        public static System.Windows.Media.SolidColorBrush ConvertBrush(Colour color)
        {
            return new SolidColorBrush(System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B));
        }

    }
}

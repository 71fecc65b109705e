// Colour moved here from 043 (PriraVik.DataHelper/src/Printing/Colour.cs): 001's Fontz stores its
// colour in it, and 001 is the lowest project that all its users reference. The namespace stays as
// its callers name it.
namespace PriraVik.DataHelper.Printing
{
    using System;
    using System.Windows.Media;

    /// <summary>
    /// ARGB colour with public byte fields, so it can be stored as plain values. It converts
    /// implicitly to and from the WPF Color.
    /// </summary>
    public class Colour
    {
        /// <summary>
        ///     Alpha Component
        /// </summary>
        public byte A;

        /// <summary>
        ///     Red Component
        /// </summary>
        public byte R;

        /// <summary>
        ///     Green Component
        /// </summary>
        public byte G;

        /// <summary>
        ///     Blue Component
        /// </summary>
        public byte B;


        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="a">The A Byte.</param>
        /// <param name="r">The R Byte.</param>
        /// <param name="g">The G Byte.</param>
        /// <param name="b">The B Byte.</param>
        public Colour(byte a, byte r, byte g, byte b)
        {
            this.A = a;
            this.R = r;
            this.G = g;
            this.B = b;
        }

        /// <summary>
        /// All four channels are 0, so this colour is fully transparent.
        /// </summary>
        public Colour()
        {
            A = 0;
            R = 0;
            G = 0;
        }

        public Colour(Color color)
            : this(color.A, color.R, color.G, color.B)
        {
        }

        public static implicit operator Colour(Color color)
        {
            return new Colour(color);
        }

        /// <summary>
        /// Channels are copied one to one, so a round trip through the WPF Color keeps the value.
        /// </summary>
        public static implicit operator Color(Colour colour)
        {
            return System.Windows.Media.Color.FromArgb(colour.A, colour.R, colour.G, colour.B);
        }
    }
}

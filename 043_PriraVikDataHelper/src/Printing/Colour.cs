/*
 * Holds a colour as four plain byte fields (alpha, red, green, blue) and converts implicitly to
 * and from the WPF Color struct, so a Colour can be stored and passed wherever a Color is
 * expected.
 */
using System.Windows.Media;

namespace PriraVik.DataHelper.Printing
{
	public class Colour
	{
		public byte A;
		public byte R;
		public byte G;
		public byte B;
		public Colour(byte a, byte r, byte g, byte b)
		{
			this.A = a;
			this.R = r;
			this.G = g;
			this.B = b;
		}
		public Colour()
		{
			this.A = 0;
			this.R = 0;
			this.G = 0;
		}
		public Colour(Color color)
			: this(color.A, color.R, color.G, color.B)
		{

		}
		public static implicit operator Colour(Color color)
		{
			return new Colour(color);
		}
		public static implicit operator Color(Colour colour)
		{
			return Color.FromArgb(colour.A, colour.R, colour.G, colour.B);
		}
	}
}

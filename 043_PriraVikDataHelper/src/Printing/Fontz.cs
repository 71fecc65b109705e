/*
 * Describes a serializable print font: family, weight, style, stretch, size, decorations and
 * colour. Typeface and Brush are built fresh from those values on each read. The colour is kept
 * internally as a Colour and exposed as a WPF Color. Defaults are Tahoma size 11 in black, and
 * Clone gives a copy with its own decorations object.
 */
using System;
using System.Windows.Media;
using System.Windows;

namespace PriraVik.DataHelper.Printing 
{
	[Serializable]
	public class Fontz : ICloneable
	{
		public string familyName { get; set; }
		public FontWeight weight { get; set; }
		public FontStyle style { get; set; }
		public FontStretch strecth { get; set; }
		public double size { get; set; }
		public TextDecorations Decorations { get; set; }
		public Typeface typeface
		{
			get
			{
				FontFamily family = new FontFamily(this.familyName);
				Typeface typeface = new Typeface(family, style, weight, strecth);
				return typeface;
			}
		}
		public SolidColorBrush Brush
		{
			get
			{
				return new SolidColorBrush(Color);
			}
		}
		private Colour _color;
		public Color Color 
		{
			get
			{
				// Falls back to black if reading _color throws.
				try
				{
					return new Color(){A = _color.A, B = _color.B, G = _color.G, R = _color.R};					
				}
				catch (Exception e)
				{
					e.Message.ToString();

				}
				return Colors.Black;
			}
			set
			{
				_color = new Colour(value);
			}
		}
		public Fontz()
		{
			familyName = "Tahoma";
			weight = new FontWeight();
			style = new FontStyle();
			strecth = new FontStretch();
			Decorations = new TextDecorations();
			size = 11;
			Color = Colors.Black;
		}
		public object Clone()
		{
			return new Fontz()
			{
				familyName = this.familyName, weight = this.weight, style = this.style, strecth = this.strecth, Decorations = this.Decorations.Clone(), size = this.size, Color = this.Color
			};
		}
	}
}

/*
 * Holds a font description and turns it into WPF objects: typeface builds a new Typeface from the
 * family name, style, weight and stretch on each read, and Brush and Color convert the stored
 * Colour into WPF colour types.
 */
using System;
using System.Windows;
using System.Windows.Media;
using PriraVik.DataHelper.Printing;

namespace PriraVik.BusinessObjects;

[Serializable]
public class Fontz {
  private Colour _color;
  public string familyName { get; set; }

  public FontWeight weight { get; set; }

  public System.Windows.FontStyle style { get; set; }

  public FontStretch strecth { get; set; }

  public TextDecorations decorations { get; set; }

  public double size { get; set; }

  public string FontNameString => familyName + " " + size.ToString() + " pt.";

  public Typeface typeface {
    get {
      FontFamily f = new(familyName);

      return new Typeface(f, style, weight, strecth);
    }
  }

  public SolidColorBrush Brush => new(Color);

  /// <summary>
  /// The getter copies the stored Colour's channels into a new WPF Color and returns black if that
  /// throws; the setter wraps the value in a new Colour.
  /// </summary>
  public Color Color
  {
    get
    {
      try {
        return new Color() { A = _color.A, B = _color.B, G = _color.G, R = _color.R };
      }
      catch (Exception) {
      }

      return Colors.Black;
    }
    set
    {
      _color = new Colour(value);
    }
  }

  public Fontz() {
    familyName = "Tahoma";
    weight = default;
    style = default;
    strecth = default;
    decorations = new TextDecorations();
    size = 11;
    Color = Colors.Black;
  }
}

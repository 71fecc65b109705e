// PriraVik.Imaging barcode types, used by 043 and 072: colour, font and caption settings,
// with the members that the project's barcode classes set.
using System.Drawing;

namespace PriraVik.Imaging.Barcodes
{
    /// <summary>ARGB colour of bars, background or caption.</summary>
    public class Colour
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public Colour() { A = 255; }

        public Colour(byte a, byte r, byte g, byte b)
        {
            A = a; R = r; G = g; B = b;
        }

        internal Color ToColor()
        {
            return Color.FromArgb(A, R, G, B);
        }
    }

    public enum FontzStyles { Normal, Italic, Oblique }

    public enum FontzWeight
    {
        Thin, ExtraLight, UltraLight, Light, Normal, Regular, Medium, DemiBold, SemiBold,
        Bold, ExtraBold, UltraBold, Black, Heavy, ExtraBlack, UltraBlack
    }

    public enum FontzStretchs
    {
        UltraCondensed, ExtraCondensed, Condensed, SemiCondensed, Normal, Medium,
        SemiExpanded, Expanded, ExtraExpanded, UltraExpanded
    }

    public class FontzTextDecoration
    {
        public bool BaseLine { get; set; }
        public bool OverLine { get; set; }
        public bool StrikeThrough { get; set; }
        public bool UnderLine { get; set; }
    }

    /// <summary>Font of the caption text.</summary>
    public class Fontz
    {
        public Colour Color { get; set; }
        public FontzTextDecoration Decorations { get; set; }
        public string FamilyName { get; set; }
        public double Size { get; set; }
        public FontzStretchs Strecth { get; set; }
        public FontzStyles Style { get; set; }
        public FontzWeight Weight { get; set; }

        public Fontz()
        {
            Color = new Colour(255, 0, 0, 0);
            Decorations = new FontzTextDecoration();
            FamilyName = "Arial";
            Size = 10;
            Strecth = FontzStretchs.Normal;
            Style = FontzStyles.Normal;
            Weight = FontzWeight.Normal;
        }

        /// <summary>The System.Drawing font that draws the caption; bold from SemiBold up.</summary>
        internal Font ToFont()
        {
            FontStyle style = FontStyle.Regular;
            if (Style != FontzStyles.Normal) style |= FontStyle.Italic;
            if (Weight >= FontzWeight.DemiBold) style |= FontStyle.Bold;
            if (Decorations != null && Decorations.UnderLine) style |= FontStyle.Underline;
            if (Decorations != null && Decorations.StrikeThrough) style |= FontStyle.Strikeout;
            float size = Size > 0 ? (float)Size : 10f;
            return new Font(string.IsNullOrEmpty(FamilyName) ? FontFamily.GenericSansSerif.Name : FamilyName, size, style, GraphicsUnit.Pixel);
        }
    }

    /// <summary>Text drawn under the bars.</summary>
    public class Caption
    {
        public bool IsEnabled { get; set; }
        public Colour Color { get; set; }
        public Fontz Font { get; set; }
        public string Text { get; set; }

        public Caption()
        {
            IsEnabled = true;
            Color = new Colour(255, 0, 0, 0);
            Font = new Fontz();
            Text = "";
        }
    }
}

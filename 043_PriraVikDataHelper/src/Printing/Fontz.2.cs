namespace PriraVik.DataHelper.Printing
{
    using System;
    using System.Windows.Media;
    using PriraVik.DataHelper.Translation;
    using FontWeight = System.Windows.FontWeight;
    using FontStyle = System.Windows.FontStyle;
    using FontStyles = System.Windows.FontStyles;
    using FontStretch = System.Windows.FontStretch;

    /// <summary>
    ///     A font definition class, representing a front definition thats easily saved to XML
    /// </summary>
    [Serializable]
    public class Fontz : ICloneable
    {
        /// <summary>
        ///     Holds the color representation for this font.
        /// </summary>
        private Colour _color;

        /// <summary>
        ///     Gets or sets the font family name.
        /// </summary>
        public string familyName { get; set; }

        /// <summary>
        ///     Gets or sets the font weight.
        /// </summary>
        public FontWeight weight { get; set; }

        /// <summary>
        ///     Gets or sets the font style.
        /// </summary>
        public FontStyle style { get; set; }

        /// <summary>
        ///     Gets or sets the font strech.
        /// </summary>
        public FontStretch strecth { get; set; }

        /// <summary>
        ///     Gets or sets the font size.
        /// </summary>
        public double size { get; set; }

        /// <summary>
        ///     The Text Decorations for this font. (Overline, Underline, etc.)
        /// </summary>
        public TextDecorations Decorations { get; set; }
       

        /// <summary>
        ///     Gets the font face.
        /// </summary>
        public Typeface typeface
        {
            get
            {
                // A new Typeface is built on each read from the current family, style, weight and
                // stretch.
                return new Typeface(new FontFamily(this.familyName), this.style, this.weight, this.strecth);
            }
        }

        /// <summary>
        ///     Gets the font brush. A new Solid colour brush
        /// </summary>
        public SolidColorBrush Brush
        {
            get
            {
                // Returns a new brush on each read, so changing it later doesn't affect this font.
                return new SolidColorBrush(this.Color);
            }
        }

        /// <summary>
        ///     Gets or sets the font color.
        /// </summary>
        public System.Windows.Media.Color Color
        {
            get
            {
                // When _color is null the exception is caught and Black is returned.
                try
                {
                    return new System.Windows.Media.Color()
                    {
                        A = this._color.A,
                        B = this._color.B,
                        G = this._color.G,
                        R = this._color.R,
                    };
                }
                catch (Exception)
                {
                    // ignored
                }
               
                return Colors.Black;
            }
            set
            {
                // Stores a copy as Colour, so later changes to the caller's Color value aren't
                // shared.
                this._color = new Colour(value);
            }
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="Fontz" /> class.
        /// </summary>
        public Fontz()
        {
            this.familyName = "Tahoma";
            // Weight 400 and stretch 5 are the OpenType values for Normal.
            this.weight = FontWeight.FromOpenTypeWeight(400);
            this.style = FontStyles.Normal;
            this.strecth = FontStretch.FromOpenTypeStretch(5);
            this.Decorations = new TextDecorations();
            this.size = 11;
            this.Color = Colors.Black;
        }

        /// <summary>
        /// Decorations is cloned and Color is copied through the property, so the new font shares
        /// no mutable state with this one.
        /// </summary>
        public object Clone()
        {
            return new Fontz()
            {
                familyName = this.familyName,
                weight = this.weight,
                style = this.style,
                strecth = this.strecth,
                Decorations = this.Decorations.Clone(),
                size = this.size,
                Color = this.Color,
            };
        }
    }
}

/*
 * Holds the settings for one barcode (symbology, height, bar width, caption flag, caption font,
 * colours) and builds a PriraVik.Imaging.Barcodes renderer from them. GetBarcode creates the
 * renderer for the chosen symbology, and the convert helpers copy colours and font fields across.
 * Both GetImage overloads set the data and caption text and render to a System.Drawing image. If
 * rendering throws they return a 200-pixel-wide white bitmap showing "Barcode Error" and the
 * exception message. GetBarcodeBase returns the configured renderer without data.
 */
using System;
using System.Drawing;
using PriraVik.Imaging.Barcodes;
using System.Windows.Media;
using Drawing = System.Drawing;
using System.Windows;
using System.Drawing.Drawing2D;
using System.Windows.Controls;
using PriraVik.DataHelper.Printing;

namespace PriraVik.DataHelper.Printing
{
    /// <summary>
    /// Serializable settings for one barcode, turned into a PriraVik.Imaging.Barcodes renderer on
    /// demand. New instances are Code128B, caption shown, height 50, bar width 3, black on white,
    /// and disabled.
    /// </summary>
    [Serializable]
    public class Barcode : ICloneable
    {
        /// <summary>
        /// Backing field for Enabled; the constructor sets it false.
        /// </summary>
        private bool _Enabled;
        /// <summary>
        /// Copies symbology, bar width, height, new Colour copies of both colours and a cloned
        /// font. Enabled and captionTextShown are not copied, so the clone keeps the constructor's
        /// values: disabled, caption shown.
        /// </summary>
        public object Clone()
        {
            Barcode b = new Barcode();
            b.barcodeType = this.barcodeType;
            b.barWidth = this.barWidth;
            b.Foreground = new Colour(this.Foreground.A, this.Foreground.R, this.Foreground.G, this.Foreground.B);
            b.Background = new Colour(this.Background.A, this.Background.R, this.Background.G, this.Background.B);
            // Fontz.Clone returns object, hence the cast; a null Font makes this throw.
            b.Font = (Fontz)this.Font.Clone();
            b.height = this.height;

            return b;
        }

        public Barcode()
            : base()
        {
            // Symbology and caption flag go straight to their fields; the other values go through
            // setters, whose change hook does nothing.
            _barcodeType = BarcodeTypes.Code128B;
            _captionText = true;
            this.height = 50;
            this.barWidth = 3;
            Background = new Colour(System.Windows.Media.Colors.White);
            Foreground = new Colour(System.Windows.Media.Colors.Black);
            Font = new Fontz();
            this.Enabled = false;
        }

        private BarcodeTypes _barcodeType;
        private bool _captionText;

        private int _Height;

        private int _BarWidth;


        /// <summary>
        /// Colours come from the arguments, not from Background and Foreground. Null or whitespace
        /// text returns a 1x1 bitmap without building a renderer.
        /// </summary>
        public Drawing.Image GetImage(string text, Colour foreground, Colour background)
        {
            Drawing.Image image = new Drawing.Bitmap(1, 1);
            if (text == null || text.Trim() == "") { return image; }

            // GetBarcode sits outside the try below, so an unknown symbology throws to the caller
            // instead of producing the error image.
            object b = GetBarcode(this.barcodeType);

            BarcodeBase bb = (BarcodeBase)b;
            bb.BarHeight = height;
            bb.BarWidth = this.barWidth;
            bb.Background = convertColor(background);
            bb.Foreground = convertColor(foreground);
            bb.Caption.IsEnabled = this.captionTextShown;
            // The caption colour is taken from Font.Color cast to Colour, so Font must be set.
            bb.Caption.Color = convertColor((Colour)Font.Color);
            bb.Caption.Font = ConvertFont(Font);


            bb.Data = text;
            // The caption always shows the same text as the encoded data.
            bb.Caption.Text = text;

            try
            {
                image = bb.Render();
            }
            catch (Exception e)
            {
                try
                {

                    Drawing.Font f = new System.Drawing.Font("Tahoma", 10);
                    // The error image is 200 pixels wide and height pixels tall. With height 0 the
                    // Bitmap constructor throws, and the inner catch leaves the 1x1 bitmap from
                    // the start.
                    image = new Bitmap(200, this.height);
                    using (Graphics g = Graphics.FromImage(image))
                    {
                        Drawing.Brush brush = Drawing.Brushes.White;
                        g.FillRectangle(brush, new RectangleF(0, 0, 200F, (float)height));
                        g.DrawString("Barcode Error", f, Drawing.Brushes.Black, new PointF(0, 0));
                        // The message line starts one pixel below the measured height of the
                        // heading.
                        SizeF s1 = g.MeasureString("Barcode Error", f);
                        g.DrawString(e.Message.ToString(), f, Drawing.Brushes.Black, new PointF(0, s1.Height + 1));
                    }
                }
                catch (Exception f)
                { 
                    
                }
            }
            return image;
        }

        //
        // Summary:
        //     Gets/sets the Barcode Height.
        public int height
        {
            get
            {
                // Passed to the renderer as BarHeight and also used as the height of the error
                // image.
                return _Height;
            }
            set { _Height = value; OnPropertyChanged("height"); }
        }

        //
        // Summary:
        //     Gets/sets the width (in pixels) of the narrowest bar.
        public int barWidth
        {
            get
            {
                // Passed to the renderer as BarWidth.
                return _BarWidth;
            }
            set
            {
                _BarWidth = value;
                OnPropertyChanged("barWidth");
            }
        }
        private Fontz _font;
        /// <summary>
        ///  
        ///     Gets/sets the font formatting which will be applied to the caption text..
        /// </summary>
        public Fontz Font
        {
            // Its colour feeds the caption colour, and the whole font is converted for the
            // caption.
            get { return _font; }
            set { _font = value; OnPropertyChanged("Font"); }
        }
        //
        // Summary:
        //     Gets/sets a value indicating whether the caption should be displayed.
        //
        // Parameters:
        //   CaptionTextShown:
        //     If set to true then caption will be displayed otherwise not.
        public bool captionTextShown
        {
            get
            {
                // Passed to the renderer as Caption.IsEnabled.
                return _captionText;
            }
            set
            {
                _captionText = value;
                OnPropertyChanged
                     ("captionTextShown");
            }
        }
        //
        // Summary:
        //     Gets/sets the BarcodeType's value, which indicates the
        //     symbology that is rendered.
        public BarcodeTypes barcodeType
        {
            get
            {
                // Chooses the renderer GetBarcode builds.
                return _barcodeType;
            }
            set
            {
                _barcodeType = value;
                OnPropertyChanged
                         ("barcodeType");
            }
        }
        /// <summary>
        /// Empty, so the setters that call it store the value and raise no notification.
        /// </summary>
        private void OnPropertyChanged(string v) { }

        /// <summary>
        /// Returns the instance itself.
        /// </summary>
        public Barcode Self
        {
            get { return this; }
        }
        private Colour _Background;

        public Colour Background
        {
            // Plain field access without the change hook; GetImage(data) and GetBarcodeBase read
            // it, GetImage(text, foreground, background) does not.
            get { return _Background; }
            set { _Background = value; }
        }
        private Colour _Foreground;

        public Colour Foreground
        {
            get { return _Foreground; }
            set { _Foreground = value; }
        }

        public bool Enabled
        {
            get
            {
                // Stored and returned only; nothing in this class reads it.
                return _Enabled;
            }
            set
            {
                _Enabled = value;
            }
        }

        /// <summary>
        /// Maps each variant to its renderer family, e.g. all five MSI variants to MSI; any
        /// unlisted value maps to Codabar.
        /// </summary>
        private PriraVik.Imaging.Barcodes.BarcodeTypes ConvertType(Printing.BarcodeTypes b)
        {
            switch (b)
            {
                case Printing.BarcodeTypes.CodaBar:
                    return PriraVik.Imaging.Barcodes.BarcodeTypes.Codabar;
                case Printing.BarcodeTypes.Code11:
                    return PriraVik.Imaging.Barcodes.BarcodeTypes.Code11;
                case Printing.BarcodeTypes.Code128A:
                case Printing.BarcodeTypes.Code128B:
                case Printing.BarcodeTypes.Code128C:
                    return PriraVik.Imaging.Barcodes.BarcodeTypes.Code128;
                case Printing.BarcodeTypes.Code39_Standard:
                case Printing.BarcodeTypes.Code39_Extended:
                    return PriraVik.Imaging.Barcodes.BarcodeTypes.Code39;
                case Printing.BarcodeTypes.Interleaved2Of5:
                    return PriraVik.Imaging.Barcodes.BarcodeTypes.Interleave2of5;
                case Printing.BarcodeTypes.MSI:
                case Printing.BarcodeTypes.MSI_Mod10:
                case Printing.BarcodeTypes.MSI_Mod11:
                case Printing.BarcodeTypes.MSI_Mod11Mod10:
                case Printing.BarcodeTypes.MSI_TwoMod10:
                    return PriraVik.Imaging.Barcodes.BarcodeTypes.MSI;
                case Printing.BarcodeTypes.SSCC18_CheckSumNotProvided:
                case Printing.BarcodeTypes.SSCC18_CheckSumProvided:
                    return PriraVik.Imaging.Barcodes.BarcodeTypes.SSCC18;
                case Printing.BarcodeTypes.Standard2of5_CheckSum:
                case Printing.BarcodeTypes.Standard2of5_Standard:
                    return PriraVik.Imaging.Barcodes.BarcodeTypes.Standard2of5;
                default:
                    return PriraVik.Imaging.Barcodes.BarcodeTypes.Codabar;
            }
        }
        /// <summary>
        /// Builds a new renderer for b, setting the variant through SymbologyType, e.g.
        /// Code39_Extended gives a Code39 renderer with Extended. Any unlisted value throws. The
        /// return type is object, so callers cast to BarcodeBase.
        /// </summary>
        public object GetBarcode(Printing.BarcodeTypes b)
        {
            switch (b)
            {
                case Printing.BarcodeTypes.CodaBar:
                    return new PriraVik.Imaging.Barcodes.Codabar();
                case Printing.BarcodeTypes.Code11:
                    return new PriraVik.Imaging.Barcodes.Code11();
                case Printing.BarcodeTypes.Code128A:
                    return new PriraVik.Imaging.Barcodes.Code128() { SymbologyType = PriraVik.Imaging.Barcodes.Code128Types.CODE128A };
                case Printing.BarcodeTypes.Code128B:
                    return new PriraVik.Imaging.Barcodes.Code128() { SymbologyType = PriraVik.Imaging.Barcodes.Code128Types.CODE128B };
                case Printing.BarcodeTypes.Code128C:
                    return new PriraVik.Imaging.Barcodes.Code128() { SymbologyType = PriraVik.Imaging.Barcodes.Code128Types.CODE128C };
                case Printing.BarcodeTypes.Code39_Extended:
                    return new PriraVik.Imaging.Barcodes.Code39() { SymbologyType = PriraVik.Imaging.Barcodes.Code39Types.Extended };
                case Printing.BarcodeTypes.Code39_Standard:
                    return new PriraVik.Imaging.Barcodes.Code39() { SymbologyType = PriraVik.Imaging.Barcodes.Code39Types.Standard };
                case Printing.BarcodeTypes.Interleaved2Of5:
                    return new PriraVik.Imaging.Barcodes.Interleave2of5();
                case Printing.BarcodeTypes.MSI:
                    return new PriraVik.Imaging.Barcodes.MSI() { SymbologyType = MSISymbologyTypes.MSI };
                case Printing.BarcodeTypes.MSI_Mod10:
                    return new PriraVik.Imaging.Barcodes.MSI() { SymbologyType = MSISymbologyTypes.MSI_Mod10 };
                case Printing.BarcodeTypes.MSI_Mod11:
                    return new PriraVik.Imaging.Barcodes.MSI() { SymbologyType = MSISymbologyTypes.MSI_Mod11 };
                case Printing.BarcodeTypes.MSI_Mod11Mod10:
                    return new PriraVik.Imaging.Barcodes.MSI() { SymbologyType = MSISymbologyTypes.MSI_Mod11Mod10 };
                case Printing.BarcodeTypes.MSI_TwoMod10:
                    return new PriraVik.Imaging.Barcodes.MSI() { SymbologyType = MSISymbologyTypes.MSI_TwoMod10 };
                case Printing.BarcodeTypes.SSCC18_CheckSumNotProvided:
                    return new PriraVik.Imaging.Barcodes.SSCC18() { SymbologyType = PriraVik.Imaging.Barcodes.SSCC18SymbologyTypes.CheckSumNotProvided };
                case Printing.BarcodeTypes.SSCC18_CheckSumProvided:
                    return new PriraVik.Imaging.Barcodes.SSCC18() { SymbologyType = PriraVik.Imaging.Barcodes.SSCC18SymbologyTypes.CheckSumProvided };
                case Printing.BarcodeTypes.Standard2of5_CheckSum:
                    return new PriraVik.Imaging.Barcodes.Standard2of5() { SymbologyType = PriraVik.Imaging.Barcodes.Standard2of5SymbologyTypes.Computed };
                case Printing.BarcodeTypes.Standard2of5_Standard:
                    return new PriraVik.Imaging.Barcodes.Standard2of5() { SymbologyType = PriraVik.Imaging.Barcodes.Standard2of5SymbologyTypes.Standard };
                default:
                    {
                        Exception e = new Exception("Barcode type not found or created: PriraVik.Label.PaperLabel.Barcode.GetBarcode(BarcodeTypes b)");
                        throw e;
                    }

            }
        }

        /// <summary>
        /// Copies alpha, red, green and blue into the renderer's colour type.
        /// </summary>
        private PriraVik.Imaging.Barcodes.Colour convertColor(Colour c)
        {
            return new PriraVik.Imaging.Barcodes.Colour(c.A, c.R, c.G, c.B);
        }

        /// <summary>
        /// Copies the font fields one by one; colour, decorations, stretch, style and weight go
        /// through the helpers below.
        /// </summary>
        private PriraVik.Imaging.Barcodes.Fontz ConvertFont(PriraVik.DataHelper.Printing.Fontz f)
        {
            return new PriraVik.Imaging.Barcodes.Fontz()
            {
                Color = convertColor((Colour)f.Color),
                Decorations = ConvertDecoration(f.Decorations),
                FamilyName = f.familyName,
                Size = f.size,
                Strecth = ConvertStretch(f.strecth),
                Style = ConvertStyle(f.style),
                Weight = ConvertWeight(f.weight)
            };
        }

        /// <summary>
        /// Anything other than Normal, Italic or Oblique comes back as Normal.
        /// </summary>
        private PriraVik.Imaging.Barcodes.FontzStyles ConvertStyle(System.Windows.FontStyle f)
        {
            if (f == FontStyles.Normal)
            {
                return Imaging.Barcodes.FontzStyles.Normal;
            }
            else if (f == FontStyles.Italic)
            {
                return Imaging.Barcodes.FontzStyles.Italic;
            }
            else if (f == FontStyles.Oblique)
            {
                return Imaging.Barcodes.FontzStyles.Oblique;
            }
            return PriraVik.Imaging.Barcodes.FontzStyles.Normal;
        }

        /// <summary>
        /// FontWeight equality compares weight values, and several named weights share one, so the
        /// first matching branch wins: Heavy (900) comes back as Black, Regular (400) as Normal,
        /// SemiBold as DemiBold, UltraBold as ExtraBold, UltraLight as ExtraLight and UltraBlack as
        /// ExtraBlack. A weight matching no name gives Normal.
        /// </summary>
        private Imaging.Barcodes.FontzWeight ConvertWeight(FontWeight fontWeight)
        {
            if (fontWeight == FontWeights.Black)
            {
                return PriraVik.Imaging.Barcodes.FontzWeight.Black;
            }
            else if (fontWeight == FontWeights.Bold)
            {
                return PriraVik.Imaging.Barcodes.FontzWeight.Bold;
            }
            else if (fontWeight == FontWeights.DemiBold)
            {
                return PriraVik.Imaging.Barcodes.FontzWeight.DemiBold;
            }
            else if (fontWeight == FontWeights.ExtraBlack)
            {
                return PriraVik.Imaging.Barcodes.FontzWeight.ExtraBlack;
            }
            else if (fontWeight == FontWeights.ExtraBold)
            {
                return PriraVik.Imaging.Barcodes.FontzWeight.ExtraBold;
            }
            else if (fontWeight == FontWeights.ExtraLight)
            {
                return PriraVik.Imaging.Barcodes.FontzWeight.ExtraLight;
            }
            else if (fontWeight == FontWeights.Heavy)
            {
                return PriraVik.Imaging.Barcodes.FontzWeight.Heavy;
            }
            else if (fontWeight == FontWeights.Light)
            {
                return PriraVik.Imaging.Barcodes.FontzWeight.Light;
            }
            else if (fontWeight == FontWeights.Medium)
            {
                return PriraVik.Imaging.Barcodes.FontzWeight.Medium;
            }
            else if (fontWeight == FontWeights.Normal)
            {
                return PriraVik.Imaging.Barcodes.FontzWeight.Normal;
            }
            else if (fontWeight == FontWeights.Regular)
            {
                return PriraVik.Imaging.Barcodes.FontzWeight.Regular;
            }
            else if (fontWeight == FontWeights.SemiBold)
            {
                return PriraVik.Imaging.Barcodes.FontzWeight.SemiBold;
            }
            else if (fontWeight == FontWeights.Thin)
            {
                return PriraVik.Imaging.Barcodes.FontzWeight.Thin;
            }
            else if (fontWeight == FontWeights.UltraBlack)
            {
                return PriraVik.Imaging.Barcodes.FontzWeight.UltraBlack;
            }
            else if (fontWeight == FontWeights.UltraBold)
            {
                return PriraVik.Imaging.Barcodes.FontzWeight.UltraBold;
            }
            else if (fontWeight == FontWeights.UltraLight)
            {
                return PriraVik.Imaging.Barcodes.FontzWeight.UltraLight;
            }
            return PriraVik.Imaging.Barcodes.FontzWeight.Normal;
        }

        /// <summary>
        /// Every stretch value maps to Normal; the argument is not read.
        /// </summary>
        private Imaging.Barcodes.FontzStretchs ConvertStretch(FontStretch fontStretchs)
        {
            return PriraVik.Imaging.Barcodes.FontzStretchs.Normal;
        }

        /// <summary>
        /// Copies the four line flags (baseline, overline, strikethrough, underline) one to one.
        /// </summary>
        private Imaging.Barcodes.FontzTextDecoration ConvertDecoration(TextDecorations textDecorations)
        {
            return new PriraVik.Imaging.Barcodes.FontzTextDecoration()
            {
                BaseLine = textDecorations.Baseline,
                OverLine = textDecorations.Overline,
                StrikeThrough = textDecorations.Strikethrough,
                UnderLine = textDecorations.Underline,
            };
        }

        /// <summary>
        /// Same channel copy as convertColor, written with property initializers.
        /// </summary>
        private Imaging.Barcodes.Colour ConvertColor(Colour r)
        {
            return new PriraVik.Imaging.Barcodes.Colour()
            {
                A = r.A,
                B = r.B,
                G = r.G,
                R = r.R
            };
        }

        /// <summary>
        /// Same setup as the render paths, but with the instance's own colours and no data or
        /// caption text; the caller sets Data and renders.
        /// </summary>
        public BarcodeBase GetBarcodeBase()
        {
            object b = GetBarcode(this.barcodeType);
            BarcodeBase bb = (BarcodeBase)b;
            bb.BarHeight = height;
            bb.BarWidth = this.barWidth;
            bb.Background = convertColor(Background);
            bb.Foreground = convertColor(Foreground);
            bb.Caption.IsEnabled = this.captionTextShown;
            bb.Caption.Font = ConvertFont(Font);
            bb.Caption.Color = convertColor((Colour)Font.Color);
            return bb;
        }

        /// <summary>
        /// Uses the instance's Background and Foreground. Unlike the other overload it does not
        /// stop on empty data, which goes to Render and may end in the error image.
        /// </summary>
        public System.Drawing.Image GetImage(string data)
        {
            Drawing.Image image = new Bitmap(1, 1);

            object b = GetBarcode(this.barcodeType);
            ((BarcodeBase)b).Data = data;
            ((BarcodeBase)b).Caption.Text = data;

            BarcodeBase bb = (BarcodeBase)b;
            bb.BarHeight = height;
            bb.BarWidth = this.barWidth;
            bb.Background = convertColor(Background);
            bb.Foreground = convertColor(Foreground);
            bb.Caption.IsEnabled = this.captionTextShown;
            bb.Caption.Font = ConvertFont(Font);
            bb.Caption.Color = convertColor((Colour)Font.Color);


            bb.Data = data;
            bb.Caption.Text = data;

            try
            {
                // Render failures of any kind are turned into the error image below.
                image = bb.Render();
            }
            catch (Exception e)
            {
                try
                {

                    Drawing.Font f = new System.Drawing.Font("Tahoma", 10);
                    // Same fallback as the other overload: 200 wide, height tall, with the message
                    // under the heading.
                    image = new Bitmap(200, this.height);
                    using (Graphics g = Graphics.FromImage(image))
                    {
                        Drawing.Brush brush = Drawing.Brushes.White;
                        g.FillRectangle(brush, new RectangleF(0, 0, 200F, (float)height));
                        g.DrawString("Barcode Error", f, Drawing.Brushes.Black, new PointF(0, 0));
                        SizeF s1 = g.MeasureString("Barcode Error", f);
                        g.DrawString(e.Message.ToString(), f, Drawing.Brushes.Black, new PointF(0, s1.Height + 1));
                    }
                }
                catch (Exception f)
                {
                }
            }
            return image;
        }
    }
}

/*
 * Holds the barcode settings of a print column and turns them into bitmaps through the
 * PriraVik.Imaging.Barcodes renderer. GetBarcode creates a new renderer object for the selected
 * BarcodeTypes value. GetImage and GetBarcodeBase then copy height, bar width, colours, the
 * caption switch and the font onto that renderer through the private converters. The two GetImage
 * overloads differ in where the bar colours come from and in whether blank text is rejected. Both
 * replace a render exception with a small error bitmap. Clone gives the copy its own colour and
 * font objects.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using PriraVik.DataHelper.Translation;


using BarcodeBase = PriraVik.Imaging.Barcodes.BarcodeBase;
using FontStyle = System.Windows.FontStyle;
using FontStyles = System.Windows.FontStyles;
using FontWeight = System.Windows.FontWeight;
using FontWeights = System.Windows.FontWeights;
using FontStretch = System.Windows.FontStretch;
using System.Runtime.Serialization.Formatters.Binary;

namespace PriraVik.DataHelper.Printing
{
    /// <summary>
    /// Barcode settings stored with a print column. Rendering goes through the
    /// PriraVik.Imaging.Barcodes types, which mirror the local font and colour types.
    /// </summary>
    [Serializable]
    public class Barcode : ICloneable
    {
        /// <summary>
        /// ColumnToPrint.BarcodeEnabled reports true only when this is set and a Barcode is
        /// attached.
        /// </summary>
        private bool _Enabled;
        private BarcodeTypes _barcodeType;
        /// <summary>
        /// Backs captionTextShown, which becomes the renderer's Caption.IsEnabled.
        /// </summary>
        private bool _captionText;
        /// <summary>
        /// Used as the renderer's BarHeight and also as the height of the error bitmap drawn when
        /// rendering fails.
        /// </summary>
        private int _Height;
        private int _BarWidth;
        /// <summary>
        /// Caption font; its Color, not Foreground, supplies the caption colour in every
        /// configuring method.
        /// </summary>
        private Fontz _font;
        /// <summary>
        /// Background and Foreground are used by GetImage(string) and GetBarcodeBase; the
        /// three-argument GetImage takes its colours as parameters instead.
        /// </summary>
        private Colour _Background;
        private Colour _Foreground;


        private void OnPropertyChanged(string v)
        {
            //Do nothing here.
        }

        /// <summary>
        /// Builds a new Barcode starting from the constructor defaults and then copies the type,
        /// bar width, colours, font and height over them.
        /// </summary>
        public object Clone()
        {
            Barcode retValue = new Barcode();
            retValue.barcodeType = barcodeType;
            retValue.barWidth= barWidth;
            // New Colour objects are built component by component because Colour is a class with
            // public byte fields, so sharing one would let edits on the copy change this instance.
            retValue.Foreground = new Colour(Foreground.A, Foreground.R, Foreground.G, Foreground.B);
            retValue.Background = new Colour(Background.A, Background.R, Background.G, Background.B);
            // Fontz.Clone returns a new Fontz, so the copy's caption font can be edited on its
            // own.
            retValue.Font = (Fontz)this.Font.Clone();
            retValue.height= height;
            return retValue;
        }

        /// <summary>
        /// Sets the defaults: Code 128 subset B, caption shown, a height of 50, bars 3 wide, black
        /// bars on white and a default Fontz.
        /// </summary>
        public Barcode()
        {
           
            _barcodeType = BarcodeTypes.Code128B;
            _captionText = true;
       
            this.height = 50;
            barWidth = 3;
            Background = new Colour(Colors.White);
            Foreground = new Colour(Colors.Black);
            Font = new Fontz();
            // Starting disabled keeps ColumnToPrint.BarcodeEnabled false for a new column until a
            // caller turns the barcode on.
            Enabled = false;

        }

        /// <summary>
        /// Renders text with the stored size, type and font, but with bar colours supplied by the
        /// caller.
        /// </summary>
        public System.Drawing.Image GetImage(string text, Colour foreground, Colour background)
        {
            // This 1x1 bitmap is the result for blank text, and it stays the result if rendering
            // and drawing the error image both fail.
            System.Drawing.Image img = new System.Drawing.Bitmap(1, 1);
          


            // Null, empty or whitespace-only text returns the 1x1 bitmap without creating a
            // renderer.
            if ((text == null) || ((text.Trim() == "")))
                return img;

           
            // GetBarcode throws for a type that has no case. This call is outside the try below,
            // so that exception reaches the caller instead of producing an error image.
            BarcodeBase barcode = (BarcodeBase)GetBarcode(barcodeType);

            barcode.BarHeight = height;
            barcode.BarWidth = barWidth;
            barcode.Background = convertColor(background);
            barcode.Foreground =convertColor(foreground);
            barcode.Caption.IsEnabled = this.captionTextShown;
            // The caption colour comes from the font, not from the foreground argument, so the
            // bars and the caption can differ in colour.
            barcode.Caption.Color = convertColor(Font.Color);
            barcode.Caption.Font = ConvertFont(Font);
            barcode.Data = text;
            // The caption repeats the encoded data.
            barcode.Caption.Text = text;
            try
            {
                // Any exception from Render is turned into an error image below rather than passed
                // on.
                img = barcode.Render();
            }
            catch (Exception ex)
            {
                try
                {
                    System.Drawing.Font font = new System.Drawing.Font("Tahoma", 10);
                    // The error bitmap is 200 pixels wide and as tall as the barcode. A height of
                    // 0 or less makes the Bitmap constructor throw; the inner catch swallows that,
                    // and the 1x1 bitmap is returned.
                    img = new System.Drawing.Bitmap(200, height);
                    using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(img))
                    {
                        System.Drawing.Brush brush =
                            System.Drawing.Brushes.White;

                        g.FillRectangle(brush, new System.Drawing.RectangleF(0, 0, 200, height));
                        g.DrawString("Barcode Error", font, System.Drawing.Brushes.Black, new System.Drawing.PointF(0, 0));
                        // The heading is measured so that the exception message can start one
                        // pixel below it without the two lines overlapping.
                        System.Drawing.SizeF s = g.MeasureString("Barcode Error", font);
                        g.DrawString(ex.Message.ToString(), font, System.Drawing.Brushes.Black, new System.Drawing.PointF(0, s.Height + 1));
                      

                    }
                }
                catch (Exception)
                {
                }
            }
            return img;
        }


        public int height
        {
            get
            {
                return _Height;
            }
            set
            {
                _Height = value;
                OnPropertyChanged("height");
            }
        }

        public int barWidth
        {
            get
            {
                return _BarWidth;
            }
            set
            {
                _BarWidth = value;
                OnPropertyChanged("barWidth");
            }
        }

        public Fontz Font
        {
            get
            {
                return _font;
            }
            set
            {
                _font = value;
                this.OnPropertyChanged("Font");
            }
        }

        public bool captionTextShown
        {
            get
            {
                return _captionText;
            }
            set
            {
                _captionText = value;
                this.OnPropertyChanged("captionTextShown");
               

            }
        }

        public BarcodeTypes barcodeType
        {
            get
            {
                return _barcodeType;
            }
            set
            {
                _barcodeType = value;
                this.OnPropertyChanged("barcodeType");
            }
        }

        public Barcode Self
        {
            get
            {
                return this;
            }
        }

        public Colour Background
        {
            get
            {
                return _Background;
            }
            set
            {
                _Background = value;
            }
        }

        public Colour Foreground
        {
            get
            {
                return _Foreground;
            }
            set
            {
                _Foreground = value;
            }
        }


        public bool Enabled
        {
            get
            {
                return _Enabled;
            }
            set
            {
                _Enabled = value;
            }
        }




        /// <summary>
        /// Folds the local variants into the renderer's families. For example, Code128A, B and C
        /// all give Code128, and the five MSI variants all give MSI. Any value without a case maps
        /// to MaxiCode.
        /// </summary>
        private PriraVik.Imaging.Barcodes.BarcodeTypes ConvertType(BarcodeTypes b)
        {
            switch (b)
            {
                case BarcodeTypes.CodaBar:
                    return Imaging.Barcodes.BarcodeTypes.Codabar;
                case BarcodeTypes.Code11:
                    return Imaging.Barcodes.BarcodeTypes.Code11;
                case BarcodeTypes.Code128A:
                case BarcodeTypes.Code128B:
                case BarcodeTypes.Code128C:
                    return Imaging.Barcodes.BarcodeTypes.Code128;
                case BarcodeTypes.Code39_Extended:
                case BarcodeTypes.Code39_Standard:
                    return Imaging.Barcodes.BarcodeTypes.Code39;
                case BarcodeTypes.Interleaved2Of5:
                    return Imaging.Barcodes.BarcodeTypes.Interleave2of5;
                case BarcodeTypes.MSI:
                case BarcodeTypes.MSI_Mod10:
                case BarcodeTypes.MSI_Mod11:
                case BarcodeTypes.MSI_Mod11Mod10:
                case BarcodeTypes.MSI_TwoMod10:
                    return Imaging.Barcodes.BarcodeTypes.MSI;
                case BarcodeTypes.SSCC18_CheckSumNotProvided:
                case BarcodeTypes.SSCC18_CheckSumProvided:
                    return Imaging.Barcodes.BarcodeTypes.SSCC18;
                case BarcodeTypes.Standard2of5_CheckSum:
                case BarcodeTypes.Standard2of5_Standard:
                    return Imaging.Barcodes.BarcodeTypes.Standard2of5;
                default:
                    return Imaging.Barcodes.BarcodeTypes.MaxiCode;

            }
        }

        /// <summary>
        /// Returns a fresh renderer on each call, typed as object, so callers cast it to
        /// BarcodeBase. Variant values pick a SymbologyType on a shared class; for example,
        /// MSI_Mod10 gives an MSI with MSIMod10.
        /// </summary>
        public object GetBarcode(BarcodeTypes b)
        {
            switch (b)
            {
                case BarcodeTypes.CodaBar:
                    {
                        PriraVik.Imaging.Barcodes.Codabar barcode = new Imaging.Barcodes.Codabar();
                        return barcode;
                    }
                case BarcodeTypes.Code11:
                    {
                        PriraVik.Imaging.Barcodes.Code11 barcode = new Imaging.Barcodes.Code11();
                        return barcode;
                    }
                case BarcodeTypes.Code128A:
                    {
                        return new Imaging.Barcodes.Code128() { SymbologyType = Imaging.Barcodes.Code128Types.Code128A };
                    }
                case BarcodeTypes.Code128B:
                    {
                        return new Imaging.Barcodes.Code128() { SymbologyType = Imaging.Barcodes.Code128Types.Code128B };
                    }
                case BarcodeTypes.Code128C:
                    {
                        return new Imaging.Barcodes.Code128() { SymbologyType = Imaging.Barcodes.Code128Types.Code128C };
                    }
                case BarcodeTypes.Code39_Extended:
                    {
                        return new Imaging.Barcodes.Code39() { SymbologyType = Imaging.Barcodes.Code39Types.Code39Extended };
                    }
                case BarcodeTypes.Code39_Standard:
                    {
                        return new Imaging.Barcodes.Code39() { SymbologyType = Imaging.Barcodes.Code39Types.Code39Standard };
                    }
                case BarcodeTypes.Interleaved2Of5:
                    {
                        return new Imaging.Barcodes.Interleave2of5();
                    }
                case BarcodeTypes.MSI:
                    {
                        return new Imaging.Barcodes.MSI() { SymbologyType = Imaging.Barcodes.MSISymbologyTypes.MSI };
                    }
                case BarcodeTypes.MSI_Mod10:
                    {
                        return new Imaging.Barcodes.MSI() { SymbologyType = Imaging.Barcodes.MSISymbologyTypes.MSIMod10 };
                    }
                case BarcodeTypes.MSI_Mod11:
                    {
                        return new Imaging.Barcodes.MSI() { SymbologyType = Imaging.Barcodes.MSISymbologyTypes.MSIMod11 };
                    }
                case BarcodeTypes.MSI_Mod11Mod10:
                    {
                        return new Imaging.Barcodes.MSI() { SymbologyType = Imaging.Barcodes.MSISymbologyTypes.MSIMod11Mod10 };
                    }
                case BarcodeTypes.MSI_TwoMod10:
                    {
                        return new Imaging.Barcodes.MSI() { SymbologyType = Imaging.Barcodes.MSISymbologyTypes.MSITwoMod10 };
                    }
                case BarcodeTypes.SSCC18_CheckSumNotProvided:
                    {
                        return new Imaging.Barcodes.SSCC18() { SymbologyType = Imaging.Barcodes.SSCC18SymbologyTypes.SSCC18CheckDigitNotProvided };
                    }
                case BarcodeTypes.SSCC18_CheckSumProvided:
                    {
                        return new Imaging.Barcodes.SSCC18() { SymbologyType = Imaging.Barcodes.SSCC18SymbologyTypes.SSCC18CheckDigitProvided };
                    }
                case BarcodeTypes.Standard2of5_CheckSum:
                    {
                        return new Imaging.Barcodes.Standard2of5() { SymbologyType = Imaging.Barcodes.Standard2of5SymbologyTypes.Standard2of5Checksum };
                    }
                case BarcodeTypes.Standard2of5_Standard:
                    {
                        return new Imaging.Barcodes.Standard2of5() { SymbologyType = Imaging.Barcodes.Standard2of5SymbologyTypes.Standard2of5Standard };
                    }
                default:
                    // Any BarcodeTypes value without a case here ends in a plain Exception rather
                    // than a fallback renderer.
                    throw new Exception("Barcode type not found or created: PriraVik.Label.PaperLabel.Barcode.GetBarcode(BarcodeTypes b)");

            }
        }

        /// <summary>
        /// Copies the four ARGB bytes into the renderer's own Colour type.
        /// </summary>
        private PriraVik.Imaging.Barcodes.Colour convertColor(Colour c)
        {
            return new PriraVik.Imaging.Barcodes.Colour(c.A, c.R, c.G, c.B);
        }

        /// <summary>
        /// f.Color is a WPF Color; it reaches convertColor through Colour's implicit conversion
        /// from Color.
        /// </summary>
        private PriraVik.Imaging.Barcodes.Fontz ConvertFont(Fontz f)
        {
            return new PriraVik.Imaging.Barcodes.Fontz()
            {
                Color = convertColor(f.Color),
                Decorations = ConvertDecoration(f.Decorations),
                FamilyName = f.familyName,
                Size = f.size,
                Strecth = ConvertStretch(f.strecth),
                Style = ConvertStyle(f.style),
                Weight = ConvertWeight(f.weight)
            };
        }

        /// <summary>
        /// FontStyle values are compared by value; a style that matches none of the three falls
        /// back to Normal.
        /// </summary>
        private PriraVik.Imaging.Barcodes.FontzStyles ConvertStyle(FontStyle f)
        {
            if (f == FontStyles.Normal) return PriraVik.Imaging.Barcodes.FontzStyles.Normal;
            if (f == FontStyles.Italic) return PriraVik.Imaging.Barcodes.FontzStyles.Italic;
            if (f == FontStyles.Oblique) return PriraVik.Imaging.Barcodes.FontzStyles.Oblique;
            return PriraVik.Imaging.Barcodes.FontzStyles.Normal;
        }

        /// <summary>
        /// The first matching check wins. WPF gives some names the same weight, for example Normal
        /// and Regular both 400, and Black and Heavy both 900. So a Regular font maps to Normal and
        /// a Heavy font maps to Black. The default Fontz weight of 400 gives Normal.
        /// </summary>
        private PriraVik.Imaging.Barcodes.FontzWeight ConvertWeight(FontWeight w)
        {
            if (w == FontWeights.Black) return PriraVik.Imaging.Barcodes.FontzWeight.Black;
            if (w == FontWeights.Bold) return PriraVik.Imaging.Barcodes.FontzWeight.Bold;
            if (w == FontWeights.DemiBold) return PriraVik.Imaging.Barcodes.FontzWeight.DemiBold;
            if (w == FontWeights.ExtraBlack) return PriraVik.Imaging.Barcodes.FontzWeight.ExtraBlack;
            if (w == FontWeights.ExtraBold) return PriraVik.Imaging.Barcodes.FontzWeight.ExtraBold;
            if (w == FontWeights.ExtraLight) return PriraVik.Imaging.Barcodes.FontzWeight.ExtraLight;
            if (w == FontWeights.Heavy) return PriraVik.Imaging.Barcodes.FontzWeight.Heavy;
            if (w == FontWeights.Light) return PriraVik.Imaging.Barcodes.FontzWeight.Light;
            if (w == FontWeights.Medium) return PriraVik.Imaging.Barcodes.FontzWeight.Medium;
            if (w == FontWeights.Normal) return PriraVik.Imaging.Barcodes.FontzWeight.Normal;
            if (w == FontWeights.Regular) return PriraVik.Imaging.Barcodes.FontzWeight.Regular;
            if (w == FontWeights.SemiBold) return PriraVik.Imaging.Barcodes.FontzWeight.Semibold;
            if (w == FontWeights.Thin) return PriraVik.Imaging.Barcodes.FontzWeight.Thin;
            if (w == FontWeights.UltraBlack) return PriraVik.Imaging.Barcodes.FontzWeight.UltraBlack;
            if (w == FontWeights.UltraBold) return PriraVik.Imaging.Barcodes.FontzWeight.UltraBold;
            if (w == FontWeights.UltraLight) return PriraVik.Imaging.Barcodes.FontzWeight.UltraLight;
            return PriraVik.Imaging.Barcodes.FontzWeight.Normal;
        }

        /// <summary>
        /// Every stretch becomes Medium; the argument is not read.
        /// </summary>
        private PriraVik.Imaging.Barcodes.FontzStretchs ConvertStretch(FontStretch s)
        {
            return Imaging.Barcodes.FontzStretchs.Medium;
        }

        /// <summary>
        /// Copies the four decoration flags onto the renderer's decoration type by matching name.
        /// </summary>
        private PriraVik.Imaging.Barcodes.FontzTextDecoration ConvertDecoration(TextDecorations d)
        {
            return new Imaging.Barcodes.FontzTextDecoration()
            {
                BaseLine = d.Baseline,
                OverLine = d.Overline,
                StrikeThrough = d.Strikethrough,
                UnderLine = d.Underline
            };
        }


        private PriraVik.Imaging.Barcodes.Colour ConvertColor(Colour r)
        {
            return new Imaging.Barcodes.Colour()
            {
                A = r.A,
                B = r.B,
                G = r.G,
                R = r.R
            };
        }
        /// <summary>
        /// Configures a renderer the same way as GetImage(string) but sets no Data or caption text
        /// and does not render; the caller fills those in before calling Render.
        /// </summary>
        public PriraVik.Imaging.Barcodes.BarcodeBase GetBarcodeBase()
        {
            BarcodeBase retValue = (BarcodeBase)GetBarcode(barcodeType);
            retValue.BarHeight = height;
            retValue.BarWidth = barWidth;
            retValue.Background = convertColor(Background); 
            retValue.Foreground = convertColor(Foreground);
            retValue.Caption.IsEnabled = this.captionTextShown;
            retValue.Caption.Font = ConvertFont(Font);
            retValue.Caption.Color = convertColor(Font.Color);
            return retValue;
        }

        /// <summary>
        /// Renders with the stored Background and Foreground. Unlike the three-argument overload,
        /// null or blank data is not caught here and goes straight to the renderer; any exception
        /// from Render becomes the error bitmap.
        /// </summary>
        public System.Drawing.Image GetImage(string data)
        {
            System.Drawing.Image img = new System.Drawing.Bitmap(1, 1);
            // An exception for an unknown barcode type is thrown here, before the try, so it
            // reaches the caller.
            object b = GetBarcode(barcodeType);
            ((BarcodeBase)b).Data = data;
            ((BarcodeBase)b).Caption.Text = data;

            BarcodeBase barcode = (BarcodeBase)b;
            barcode.BarHeight = height;
            barcode.BarWidth = barWidth;
            barcode.Background = convertColor(Background);
            barcode.Foreground = convertColor(Foreground);
            barcode.Caption.IsEnabled = this.captionTextShown;
            barcode.Caption.Font = ConvertFont(Font);
            barcode.Caption.Color = convertColor(Font.Color);
            barcode.Data = data;
            barcode.Caption.Text = data;
            try
            {
                img = barcode.Render();
            }
            catch (Exception ex)
            {
                try
                {                    
                    System.Drawing.Font font = new System.Drawing.Font("Tahoma", 10);
                    
                    // This is the same error bitmap as in the other overload: 200 wide, at the
                    // current height, with the heading followed by the exception message.
                    img = new System.Drawing.Bitmap(200, height);
                    using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(img))
                    {
                        System.Drawing.Brush brush = System.Drawing.Brushes.White;

                        g.FillRectangle(brush, new System.Drawing.RectangleF(0, 0, 200, height));
                        g.DrawString("Barcode Error", font, System.Drawing.Brushes.Black, new System.Drawing.PointF(0, 0));
                        System.Drawing.SizeF s = g.MeasureString("Barcode Error", font);
                        g.DrawString(ex.Message.ToString(), font, System.Drawing.Brushes.Black, new System.Drawing.PointF(0, s.Height + 1));
                    }

                }
                catch (Exception)
                {
                }
            }
            return img;

        }
    }
}

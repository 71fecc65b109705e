/*
 * Models a barcode item on a paper label and turns its settings into an encoder from
 * PriraVik.Imaging.Barcodes, either as a configured BarcodeBase or as a rendered image. Setters
 * raise change events, and the constructor routes every change from the item, its Colors and its
 * font into a single "Self" notification. IntegrationFormattedText carries the data to encode and
 * also serves as the caption text. When it is null, SetSampleData, GetBarcodeBase and GetImage
 * fill it from BarcodeTestData for the current type. Changing the type clears it, so the next of
 * those calls picks a sample that suits the new type. XML reading and writing handle the item's
 * own attributes first, then the base item, then the font.
 */
using PriraVik.Imaging.Barcodes;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Media.Imaging;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace PriraVik.Label.PaperLabel
{
    /// <summary>
    /// Uses explicit fields for the XML round trip, and public properties that raise change events
    /// for the designer.
    /// </summary>
    [Serializable]
    public class Barcode : BaseLabelItem, ICloneable, IXmlSerializable
    {
        private BarcodeTypes _barcodeType;
        private bool _captionText;
        private int _Height;
        private int _BarWidth;
        private int _integrationFieldID;
        private Fontz _font;
        private string _staticText;
        private string _IntegrationFormattedText;

        public string StaticText
        {
            get { return _staticText; }
            set
            {
                _staticText = value;
                SetSampleData();
                OnPropertyChanged("StaticText");
            }
        }

        /// <summary>
        /// Writes one element named from the runtime type, with the barcode settings as attributes.
        /// A null StaticText is written as an empty string. The base item and the font then write
        /// inside the same element, so ReadXml must read them back in this order.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            string name = NameSpaceName.CleanName(this.GetType());
            writer.WriteStartElement(name);

            writer.WriteAttributeString("Type", _barcodeType.ToString());
            writer.WriteAttributeString("CaptionEnabled", _captionText.ToString());
            writer.WriteAttributeString("Height", _Height.ToString());
            writer.WriteAttributeString("BarWidth", _BarWidth.ToString());
            writer.WriteAttributeString("IntgID", _integrationFieldID.ToString());
            writer.WriteAttributeString("StaticText", _staticText ?? string.Empty);

            base.WriteXml(writer);
            _font.WriteXml(writer);

            writer.WriteEndElement();
        }

        /// <summary>
        /// Fills the fields only when the reader sits on an element whose local name matches this
        /// type. Otherwise nothing is read.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            string name = NameSpaceName.CleanName(this.GetType());

            //must start at the correct element to fill the properties
            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == name)
            {
                // Each TryParse that fails leaves its field at its default (the enum's zero value,
                // false or 0) rather than throwing. A missing StaticText attribute leaves
                // _staticText null.
                Enum.TryParse<BarcodeTypes>(reader["Type"], out _barcodeType);
                // Assigns the field directly, so no change event fires. The caption gets the
                // sample string for the type just read, not any saved data.
                _IntegrationFormattedText = BarcodeTestData.GetTestString(_barcodeType);
                bool.TryParse(reader["CaptionEnabled"], out _captionText);
                int.TryParse(reader["Height"], out _Height);
                int.TryParse(reader["BarWidth"], out _BarWidth);
                int.TryParse(reader["IntgID"], out _integrationFieldID);
                _staticText = reader["StaticText"];

                // The base item and the font read from the same reader, following the order
                // WriteXml used.
                base.ReadXml(reader);
                _font.ReadXml(reader);
            }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Copies through the properties, so each assignment raises events on the new object. The
        /// Colors and font handlers are detached before the copies are swapped in and reattached
        /// afterwards, so the clone listens to its own copies. UniqueId is copied, so the clone
        /// carries the same identifier.
        /// </summary>
        public object Clone()
        {
            Barcode ok = new Barcode();
            ok.barcodeType = this.barcodeType;
            ok.barWidth = this.barWidth;
            ok.captionTextShown = this.captionTextShown;
            ok.Colors.PropertyChanged -= ok.Colors_PropertyChanged;
            ok.Colors = (Colors)this.Colors.Clone();
            ok.Colors.PropertyChanged += ok.Colors_PropertyChanged;
            ok.font.PropertyChanged -= ok.font_PropertyChanged;
            ok.font = (Fontz)this.font.Clone();
            ok.font.PropertyChanged += ok.font_PropertyChanged;
            ok.height = this.height;
            ok.IntegrationFieldID = this.IntegrationFieldID;
            ok.isColorUsed = this.isColorUsed;
            ok.isPositionUsed = this.isPositionUsed;
            ok.isRotationUsed = this.isRotationUsed;
            ok.Border = (Borders)this.Border.Clone();
            ok.Position = (Position)this.Position.Clone();
            ok.Rotation = (Rotations)this.Rotation.Clone();
            ok.UniqueId = this.UniqueId;
            // Goes last. Setting barcodeType above cleared IntegrationFormattedText, so this
            // setter's SetSampleData call gives the clone sample data for its type instead of the
            // source's current text.
            ok.StaticText = this.StaticText;
            return ok;
        }

        /// <summary>
        /// The order matters. The StaticText setter runs SetSampleData while
        /// IntegrationFormattedText is still null, which loads the Code128B sample. The font must
        /// exist before its event is subscribed. Property events raised here come before the
        /// self-subscription, so none of them reach Barcode_PropertyChanged.
        /// </summary>
        public Barcode()
        {
            _barcodeType = BarcodeTypes.Code128B;
            _captionText = true;
            height = 50;
            barWidth = 3;
            _integrationFieldID = -1;
            StaticText = "";
            _font = new Fontz();

            this.Colors.PropertyChanged += Colors_PropertyChanged;
            this.PropertyChanged += Barcode_PropertyChanged;
            font.PropertyChanged += font_PropertyChanged;
        }

        private void font_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("Self");
        }

        /// <summary>
        /// Turns any property change into a "Self" notification. The check stops the loop that
        /// would otherwise follow, because raising "Self" calls this handler again.
        /// </summary>
        private void Barcode_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "Self")
                OnPropertyChanged("Self");
        }

        private void Colors_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("Self");
        }

        //this string is used to update the caption on a real label during print
        public string IntegrationFormattedText
        {
            get { return _IntegrationFormattedText; }
            set { _IntegrationFormattedText = value; OnPropertyChanged("IntegrationFormattedText"); }
        }

        public int height
        {
            get { return _Height; }
            set { _Height = value; OnPropertyChanged("height"); }
        }

        public int barWidth
        {
            get { return _BarWidth; }
            set { _BarWidth = value; OnPropertyChanged("barWidth"); }
        }

        public Fontz font
        {
            get { return _font; }
            set { _font = value; OnPropertyChanged("font"); }
        }

        public int IntegrationFieldID
        {
            get { return _integrationFieldID; }
            set { _integrationFieldID = value; OnPropertyChanged("IntegrationFieldID"); }
        }

        public bool captionTextShown
        {
            get { return _captionText; }
            set { _captionText = value; OnPropertyChanged("captionTextShown"); }
        }

        public BarcodeTypes barcodeType
        {
            get { return _barcodeType; }
            // Setting a new type clears the encoded text. The next SetSampleData, GetBarcodeBase
            // or GetImage call then loads the sample that fits the new type, for example the
            // CodaBar sample after a switch to CodaBar.
            set { _barcodeType = value; IntegrationFormattedText = null; OnPropertyChanged("barcodeType"); }
        }

        /// <summary>
        /// Returns the instance itself. It is the property named in the "Self" notifications that
        /// the handlers raise for any change.
        /// </summary>
        public Barcode Self
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Collapses each variant to its symbology family, for example MSI_Mod11 to MSI. Any type
        /// not listed maps to Invalid.
        /// </summary>
        private PriraVik.Imaging.Barcodes.BarcodeTypes ConvertType(BarcodeTypes b)
        {
            switch (b)
            {
                case BarcodeTypes.CodaBar:
                    return PriraVik.Imaging.Barcodes.BarcodeTypes.Codabar;

                case BarcodeTypes.Code11:
                    return PriraVik.Imaging.Barcodes.BarcodeTypes.Code11;

                case BarcodeTypes.Code128A:
                case BarcodeTypes.Code128B:
                case BarcodeTypes.Code128C:
                    return PriraVik.Imaging.Barcodes.BarcodeTypes.Code128;

                case BarcodeTypes.Code39_Extended:
                case BarcodeTypes.Code39_Standard:
                    return PriraVik.Imaging.Barcodes.BarcodeTypes.Code39;

                case BarcodeTypes.Interleaved2Of5:
                    return PriraVik.Imaging.Barcodes.BarcodeTypes.Interleaved2of5;

                case BarcodeTypes.MSI:
                case BarcodeTypes.MSI_Mod10:
                case BarcodeTypes.MSI_Mod11:
                case BarcodeTypes.MSI_Mod11Mod10:
                case BarcodeTypes.MSI_TwoMod10:
                    return PriraVik.Imaging.Barcodes.BarcodeTypes.MSI;

                case BarcodeTypes.SSCC18_CheckSumNotProvided:
                case BarcodeTypes.SSCC18_CheckSumProvided:
                    return PriraVik.Imaging.Barcodes.BarcodeTypes.SSCC18;

                case BarcodeTypes.Standard2of5_CheckSum:
                case BarcodeTypes.Standard2of5_Standard:
                    return PriraVik.Imaging.Barcodes.BarcodeTypes.Standard2of5;

                default:
                    return PriraVik.Imaging.Barcodes.BarcodeTypes.Invalid;
            }
        }

        /// <summary>
        /// Creates a new encoder with the matching subtype, such as Code128 set to subtype B for
        /// Code128B. Types not listed throw. Callers cast the result to BarcodeBase.
        /// </summary>
        public object GetBarcode(BarcodeTypes b)
        {
            switch (b)
            {
                case BarcodeTypes.CodaBar:
                    return new Imaging.Barcodes.Codabar();

                case BarcodeTypes.Code11:
                    return new Imaging.Barcodes.Code11();

                case BarcodeTypes.Code128A:
                    return new Imaging.Barcodes.Code128() { SymbologyType = Imaging.Barcodes.Code128Types.A };

                case BarcodeTypes.Code128B:
                    return new Imaging.Barcodes.Code128() { SymbologyType = Imaging.Barcodes.Code128Types.B };

                case BarcodeTypes.Code128C:
                    return new Imaging.Barcodes.Code128() { SymbologyType = Imaging.Barcodes.Code128Types.C };

                case BarcodeTypes.Code39_Extended:
                    return new Imaging.Barcodes.Code39() { SymbologyType = Imaging.Barcodes.Code39Types.Extended };

                case BarcodeTypes.Code39_Standard:
                    return new Imaging.Barcodes.Code39() { SymbologyType = Imaging.Barcodes.Code39Types.Standard };

                case BarcodeTypes.Interleaved2Of5:
                    return new Imaging.Barcodes.Interleave2of5();

                case BarcodeTypes.MSI:
                    return new Imaging.Barcodes.MSI() { SymbologyType = Imaging.Barcodes.MSISymbologyTypes.MSI };

                case BarcodeTypes.MSI_Mod10:
                    return new Imaging.Barcodes.MSI() { SymbologyType = Imaging.Barcodes.MSISymbologyTypes.Mod10 };

                case BarcodeTypes.MSI_Mod11:
                    return new Imaging.Barcodes.MSI() { SymbologyType = Imaging.Barcodes.MSISymbologyTypes.Mod11 };

                case BarcodeTypes.MSI_Mod11Mod10:
                    return new Imaging.Barcodes.MSI() { SymbologyType = Imaging.Barcodes.MSISymbologyTypes.Mod11Mod10 };

                case BarcodeTypes.MSI_TwoMod10:
                    return new Imaging.Barcodes.MSI() { SymbologyType = Imaging.Barcodes.MSISymbologyTypes.SecondaryMod10 };

                case BarcodeTypes.SSCC18_CheckSumNotProvided:
                    return new Imaging.Barcodes.SSCC18() { SymbologyType = Imaging.Barcodes.SSCC18SymbologyTypes.NoCheck };

                case BarcodeTypes.SSCC18_CheckSumProvided:
                    return new Imaging.Barcodes.SSCC18() { SymbologyType = Imaging.Barcodes.SSCC18SymbologyTypes.Check };

                case BarcodeTypes.Standard2of5_CheckSum:
                    return new Imaging.Barcodes.Standard2of5() { SymbologyType = Imaging.Barcodes.Standard2of5SymbologyTypes.Check };

                case BarcodeTypes.Standard2of5_Standard:
                    return new Imaging.Barcodes.Standard2of5() { SymbologyType = Imaging.Barcodes.Standard2of5SymbologyTypes.Standard };

                default:
                    throw new System.Exception("Barcode type not found or created: PriraVik.Label.PaperLabel.Barcode.GetBarcode(BarcodeTypes b)");
            }
        }

        /// <summary>
        /// Combines styles with a bitwise OR, so an italic bold font gives Italic plus Bold. The
        /// size is taken in points.
        /// </summary>
        private System.Drawing.Font GetFont()
        {
            //get the styles for the font
            System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;
            if (font.Style == FontzStyles.Italic)
                style = System.Drawing.FontStyle.Italic;
            if (font.Weight == FontzWeight.Bold)
                style |= System.Drawing.FontStyle.Bold;

            //allows us to draw using the current properties settings from designer
            return new System.Drawing.Font(font.FamilyName, (float)font.Size, style, System.Drawing.GraphicsUnit.Point);
        }

        /// <summary>
        /// Copies the alpha, red, green and blue channels one by one into the imaging library's
        /// colour type.
        /// </summary>
        private PriraVik.Imaging.Barcodes.Colour convertColor(Colour c)
        {
            return new Imaging.Barcodes.Colour(c.A, c.R, c.G, c.B);
        }

        /// <summary>
        /// The colour comes from a clone of the font, while the other values are read straight from
        /// f.
        /// </summary>
        private PriraVik.Imaging.Barcodes.Fontz convertFont(Fontz f)
        {
            PriraVik.Imaging.Barcodes.Fontz newFont = new Imaging.Barcodes.Fontz();
            Fontz real = (Fontz)f.Clone();

            newFont.Color = convertColor(real.Color);

            newFont.Decorations.BaseLine = f.Decorations.BaseLine;
            newFont.Decorations.OverLine = f.Decorations.OverLine;
            newFont.Decorations.StrikeThrough = f.Decorations.StrikeThrough;
            newFont.Decorations.UnderLine = f.Decorations.UnderLine;
            newFont.FamilyName = f.FamilyName;

            newFont.Size = f.Size;
            PriraVik.Imaging.Barcodes.FontzStretchs stretch = PriraVik.Imaging.Barcodes.FontzStretchs.Normal;
            var x = f.Strecth;
            // Enum values are carried over by name. If the name has no match in the target enum,
            // TryParse sets the out value to that enum's default, which replaces the preset
            // Normal.
            var result = Enum.TryParse<PriraVik.Imaging.Barcodes.FontzStretchs>(x.ToString(), out stretch);
            newFont.Strecth = stretch;

            PriraVik.Imaging.Barcodes.FontzWeight weight = PriraVik.Imaging.Barcodes.FontzWeight.Normal;
            var y = f.Weight;
            result = Enum.TryParse<PriraVik.Imaging.Barcodes.FontzWeight>(y.ToString(), out weight);
            newFont.Weight = weight;

            PriraVik.Imaging.Barcodes.FontzStyles sty = PriraVik.Imaging.Barcodes.FontzStyles.Normal;
            result = Enum.TryParse<PriraVik.Imaging.Barcodes.FontzStyles>(f.Style.ToString(), out sty);
            newFont.Style = sty;

            return newFont;
        }

        /// <summary>
        /// Test data for the barcode designer, sets class level variable if not set already
        /// </summary>
        public void SetSampleData()
        {
            // Only null counts as unset, so an empty string already in place is kept.
            if (IntegrationFormattedText == null)
            {
                IntegrationFormattedText = BarcodeTestData.GetTestString(barcodeType);
            }
        }

        /// <summary>
        /// Builds the configured barcode without rendering it
        /// </summary>
        /// <returns></returns>
        public PriraVik.Imaging.Barcodes.BarcodeBase GetBarcodeBase()
        {
            // Throws for an unmapped type before any property is set.
            object b = GetBarcode(this.barcodeType);

            //use test data only if not set already (likely with integration field usage)
            if (IntegrationFormattedText == null)
            {
                IntegrationFormattedText = BarcodeTestData.GetTestString(barcodeType);
            }

            PriraVik.Imaging.Barcodes.BarcodeBase base1 = (PriraVik.Imaging.Barcodes.BarcodeBase)b;

            base1.BarHeight = height;
            base1.BarWidth = barWidth;

            base1.Background = convertColor(Colors.Background);
            base1.Foreground = convertColor(Colors.Foreground);

            base1.Caption.IsEnabled = captionTextShown;
            base1.Caption.Font = convertFont(font);
            base1.Caption.Color = convertColor(font.Color);
            //includes the integration field if used
            base1.Data = IntegrationFormattedText;
            base1.Caption.Text = IntegrationFormattedText;
            return base1;
        }

        /// <summary>
        /// Creates the barcode image to use with the designer (sample data) and the label recall (when a print is done)
        /// </summary>
        /// <returns></returns>
        public Image GetImage()
        {
            // Starts as a 1x1 bitmap. If both rendering and the error drawing fail, this bitmap is
            // returned.
            Image i = new Bitmap(1, 1);

            // Sits outside the try block, so an unmapped type throws out of GetImage instead of
            // producing the error image.
            object b = GetBarcode(this.barcodeType);

            //set class level variable once for initial startup
            if (IntegrationFormattedText == null)
            {
                IntegrationFormattedText = BarcodeTestData.GetTestString(barcodeType);
            }

            PriraVik.Imaging.Barcodes.BarcodeBase base1 = (PriraVik.Imaging.Barcodes.BarcodeBase)b;

            base1.BarHeight = height;
            base1.BarWidth = barWidth;

            base1.Background = convertColor(Colors.Background);
            base1.Foreground = convertColor(Colors.Foreground);

            base1.Caption.IsEnabled = captionTextShown;
            base1.Caption.Font = convertFont(font);
            base1.Caption.Color = convertColor(font.Color);
            base1.Data = IntegrationFormattedText;
            base1.Caption.Text = IntegrationFormattedText;

            try
            {
                // Any exception from rendering, such as data the symbology rejects, leads to the
                // error image below instead of propagating.
                i = base1.Render();
            }
            catch (Exception ex)
            {
                //provides barcode errors
                try
                {
                    Font errorFont = new Font("Tahoma", 10);
                    //needs to be enough room for the exception to write on 2 lines
                    i = new Bitmap(200, height);

                    using (Graphics flag = Graphics.FromImage(i))
                    {
                        System.Drawing.Brush b1 = System.Drawing.Brushes.White;

                        //clear the image from the bitmap constructor 1,1 size
                        flag.FillRectangle(b1, new RectangleF(0, 0, 200, height));

                        flag.DrawString("Barcode Error", errorFont, System.Drawing.Brushes.Black, new PointF(0, 0));
                        var size = flag.MeasureString("Barcode Error", errorFont);
                        //second line in case the exception message was long
                        flag.DrawString(ex.Message.ToString(), errorFont, System.Drawing.Brushes.Black, new PointF(0, size.Height + 1));
                    }
                }
                catch (Exception)
                {
                }
            }

            return i;
        }
    }

    /// <summary>
    /// Supplies sample data for the designer. The two SSCC18 variants and CodaBar each get their
    /// own string, and every other type shares a single default.
    /// </summary>
    public static class BarcodeTestData
    {
        public static string GetTestString(BarcodeTypes t)
        {
            string str = "";
            if (t == BarcodeTypes.SSCC18_CheckSumNotProvided)
            {
                str = "0000046863000008235";
            }
            else if (t == BarcodeTypes.SSCC18_CheckSumProvided)
            {
                str = "00000468630000082357";
            }
            else if (t == BarcodeTypes.CodaBar)
            {
                str = "A00000A";
            }
            else
                str = "1234567890";

            return str;
        }
    }
}

/*
 * Describes a text element on a label: fixed text placed before and after an optional integration
 * field, or a page-number placeholder, with font, wrapping, alignment and size limits. It writes
 * itself to XML as attributes followed by the base item content and the font, and reads them back
 * in the same order. Event handlers keep the font colour equal to the item's foreground colour.
 * Text, field and NickName changes are passed on as DisplayedText notifications so a preview can
 * refresh.
 */
using System;
using System.Linq;
using System.IO.Packaging;
using System.ComponentModel;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Drawing;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;


namespace PriraVik.Label.PaperLabel
{
    /// <summary>
    /// Text label item. The setters for the static text, the field ID and the page flag also raise
    /// DisplayedText, because that computed value depends on them.
    /// </summary>
    [Serializable]
    public class TextItem : BaseLabelItem, ILabelItem, INotifyPropertyChanged, ICloneable, IXmlSerializable
    {
        #region Fields
        /// <summary>
        /// A value above 0 links the text to an integration field; the constructor's -1 means no
        /// field.
        /// </summary>
        private int _integrationFieldId;
        private string _staticTextFront;
        private string _staticTextBack;
        private double _maxWidth;
        private double _maxHeight;
        private Fontz _font;
        private TextWrapping _wrapping;
        private bool _pageNumberPlaceHolder;
        /// <summary>
        /// Nullable, where null means no width is set; it round-trips as an empty Width attribute.
        /// </summary>
        private int? _Width;
        private System.Windows.TextAlignment _textAlignment;
        private string _IntegrationFormattedText;
        #endregion

        #region Serialization Methods
        /// <summary>
        /// Writes the attributes first, then the base content, then the font, which is the order
        /// ReadXml reads them in. A null Width becomes an empty attribute string.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // Strip out the Namespace.
            string tmp = NameSpaceName.CleanName(this.GetType());
            // Start writing Base Label Element

            writer.WriteStartElement(tmp);
            writer.WriteAttributeString("IntgID", this.IntegrationFieldId.ToString());
            writer.WriteAttributeString("StaticStartText", this.staticTextStart.ToString());
            writer.WriteAttributeString("StaticEndText", this.staticTextEnd.ToString());
            writer.WriteAttributeString("MaxWidth", this.maxWidth.ToString());
            writer.WriteAttributeString("MaxHeight", this.maxHeight.ToString());
            writer.WriteAttributeString("TextWrapping", this.wordWrap.ToString());
            writer.WriteAttributeString("IsPageNumber", this.PageNumberPlaceHolder.ToString());
            writer.WriteAttributeString("Width", this.Width.ToString());
            writer.WriteAttributeString("TextAlignment", this.textAlignment.ToString());
            base.WriteXml(writer);
            this.font.WriteXml(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// The attributes are read before base.ReadXml, because that call moves the reader on to
        /// child content.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            // Strip out the Namespace.
            string tmp = NameSpaceName.CleanName(this.GetType());
            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == tmp)
            {
                // Read Base label properties from the Xml file.
                int id = -1;
                double mx = 50000;
                double my = 50000;
                int? width = null;
                TextWrapping wrap = TextWrapping.NoWrapping;
                System.Windows.TextAlignment a = System.Windows.TextAlignment.Left;
                // TryParse sets its out value to 0 on failure, so the locals' initial values do
                // not survive a missing attribute: a missing IntgID gives 0 and a missing MaxWidth
                // gives 0.
                int.TryParse(reader["IntgID"], out id);
                this.staticTextStart = reader["StaticStartText"];
                this.staticTextEnd = reader["StaticEndText"];
                double.TryParse(reader["MaxWidth"], out mx);
                double.TryParse(reader["MaxHeight"], out my);
                Enum.TryParse<TextWrapping>(reader["TextWrapping"], out wrap);
                // Writes the field directly, so no PageNumberPlaceHolder or DisplayedText
                // notification is raised here.
                bool.TryParse(reader["IsPageNumber"], out this._pageNumberPlaceHolder);
                try
                {
                    Enum.TryParse<System.Windows.TextAlignment>(reader["TextAlignment"], out a);
                    int w = 500000; // Default Value to allow for normal use of Text Width.
                    // An empty Width, as written for a null Width, fails to parse and leaves width
                    // null, so null round-trips.
                    if (int.TryParse(reader["Width"], out w))
                    {
                        width = new int?(w);
                    }

                }
                catch (Exception ex)
                {
                    ex.Message.ToString();
                }
                IntegrationFieldId = id;
                this.maxWidth = mx;
                this.maxHeight = my;
                this.wordWrap = wrap;
                // The base content and then the font element follow the attributes, matching the
                // order WriteXml uses.
                base.ReadXml(reader);
                this.font.ReadXml(reader);
                this.Width = width;
                this.textAlignment = a;
            }
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Copies through the setters, cloning the border, colours, font, position and rotation and
        /// keeping UniqueId.
        /// </summary>
        public Object Clone()
        {
            TextItem clone = new TextItem()
            {
                Border = (Borders)this.Border.Clone(),
                Colors = (Colors)this.Colors.Clone(),
                font = (Fontz)this.font.Clone(),
                IntegrationFieldId = this.IntegrationFieldId,
                isColorUsed = this.isColorUsed,
                isPositionUsed = this.isPositionUsed,
                isRotationUsed = this.isRotationUsed,
                maxHeight = this.maxHeight,
                maxWidth = this.maxWidth,
                Position = (Position)this.Position.Clone(),
                Rotation = (Rotations)this.Rotation.Clone(),
                staticTextEnd = this.staticTextEnd,
                staticTextStart = this.staticTextStart,
                UniqueId = this.UniqueId,
                wordWrap = this.wordWrap,
                IntegrationFormattedText = this.IntegrationFormattedText,
                PageNumberPlaceHolder = this.PageNumberPlaceHolder,
                NickName = this.NickName,
                Width = this.Width,
                textAlignment = this.textAlignment,
                DataCodeText = this.DataCodeText,
                isOpacityUsed = this.isOpacityUsed,

            };
            // The clone's constructor hooked the Colors and font objects it created itself, and
            // the initializer replaced those with copies, so the handlers are attached again to
            // the copies.
            clone.Colors.PropertyChanged += new PropertyChangedEventHandler(clone.Colors_PropertyChanged);
            clone.font.PropertyChanged += new PropertyChangedEventHandler(clone.font_PropertyChanged);
            return clone;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Preview text. A page-number item shows the placeholder "Page 1 of 1". With a field ID
        /// above 0, the NickName appears in brackets between the static parts, so "Qty: ", "Amount"
        /// and " pcs" give "Qty: [Amount] pcs". Otherwise the two static parts are simply joined.
        /// </summary>
        public string DisplayedText
        {
            get
            {
                if (PageNumberPlaceHolder)
                {
                    return "Page 1 of 1";
                }
                if (this._integrationFieldId > 0)
                {
                    return this.staticTextStart + "[" + this.NickName + "]" + this.staticTextEnd;
                }
                else
                {
                    return this.staticTextStart + this.staticTextEnd;

                }
            }


        }

        public string IntegrationFormattedText
        {
            get { return _IntegrationFormattedText; }
            set
            {
                _IntegrationFormattedText = value;
                OnPropertyChanged("IntegrationFormattedText");
            }
        }
        public bool PageNumberPlaceHolder
        {
            get
            {
                return _pageNumberPlaceHolder;
            }
            set
            {
                _pageNumberPlaceHolder = value;
                OnPropertyChanged("PageNumberPlaceHolder");
                OnPropertyChanged("DisplayedText");
            }
        }

        public string staticTextStart
        {
            get
            {
                return this._staticTextFront;

            }
            set
            {
                this._staticTextFront = value;
                OnPropertyChanged("staticTextStart");
                OnPropertyChanged("DisplayedText");

            }
        }

        public string staticTextEnd
        {
            get
            {
                return this._staticTextBack;

            }
            set
            {
                this._staticTextBack = value;
                OnPropertyChanged("staticTextEnd");
                OnPropertyChanged("DisplayedText");

            }
        }

        public int IntegrationFieldId
        {
            get
            {
                return this._integrationFieldId;
            }
            set
            {
                this._integrationFieldId = value;
                OnPropertyChanged("IntegrationFieldId");
                OnPropertyChanged("DisplayedText");

            }
        }

        public string IntegrationFieldIDString
        {
            get
            {
                return this.IntegrationFieldId.ToString();
            }
            // Convert.ToInt32 yields 0 for null and throws FormatException for non-numeric text.
            set
            {
                this._integrationFieldId = Convert.ToInt32(value);
                OnPropertyChanged("IntegrationFieldId");
                OnPropertyChanged("DisplayedText");

            }
        }

        public double maxWidth
        {
            get
            {
                return this._maxWidth;
            }
            set
            {
                this._maxWidth = value;
                OnPropertyChanged("maxWidth");

            }
        }

        public double maxHeight
        {
            get
            {
                return this._maxHeight;
            }
            set
            {
                this._maxHeight = value;
                OnPropertyChanged("maxHeight");
            }
        }

        public int? Width
        {
            get
            {
                return this._Width;
            }
            set
            {
                this._Width = value;
                OnPropertyChanged("Width");
            }
        }
        public System.Windows.TextAlignment textAlignment
        {
            get
            {
                return this._textAlignment;
            }
            set
            {
                this._textAlignment = value;
                OnPropertyChanged("textAlignment");

            }
        }
        public Fontz font
        {
            get
            {
                return this._font;
            }
            set
            {
                this._font = value;
                OnPropertyChanged("font");
            }
        }

        public TextWrapping wordWrap
        {
            get
            {
                return this._wrapping;
            }
            set
            {
                this._wrapping = value;
                OnPropertyChanged("wordWrap");

            }
        }
        #endregion

        #region Events
        #endregion

        #region Methods
        /// <summary>
        /// Defaults are empty static text, field ID -1, very large maximum width and height, width
        /// 200, left alignment, a light-grey border and no wrapping. The colour handler is attached
        /// to the base Colors object and the font handler to the Fontz created here.
        /// BasePropertyChanged is attached last, so it does not hear the setters above.
        /// </summary>
        public TextItem()
        {
            this.staticTextStart = "";
            this.staticTextEnd = "";
            this.IntegrationFieldId = -1; // give it a bad id.
            this.maxWidth = 500000D;
            this.maxHeight = 5000000;
            this.Width = new int?(200);
            this.textAlignment = System.Windows.TextAlignment.Left;
            this.isOpacityUsed = false;
            this.font = new Fontz();
            this.Border = new Borders(System.Windows.Media.Colors.LightGray, 1, false);
            this.wordWrap = TextWrapping.NoWrapping;
            this.UniqueId = UniqueIDs.CreateID("TextItem");

            this.Colors.PropertyChanged += new PropertyChangedEventHandler(Colors_PropertyChanged);
            this.font.PropertyChanged += new PropertyChangedEventHandler(font_PropertyChanged);
            this.PropertyChanged += new PropertyChangedEventHandler(BasePropertyChanged);
        }

        /// <summary>
        /// DisplayedText includes NickName when a field is linked, so a NickName change is passed
        /// on as a DisplayedText change.
        /// </summary>
        void BasePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "NickName")
            {
                OnPropertyChanged("DisplayedText");
            }
        }

        /// <summary>
        /// Colour flows both ways. A font Color change is copied to Colors.Foreground only when the
        /// two differ, which ends the loop started when Colors_PropertyChanged writes Foreground
        /// back into the font. A Decorations change is announced as a change of font.
        /// </summary>
        protected void font_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Color":
                    {
                        if (this.Colors.Foreground != this.font.Color)
                        {
                            this.Colors.Foreground = this.font.Color;
                        }
                        break;
                    }
                case "Decorations":
                    {
                        OnPropertyChanged("font");
                        break;
                    }
            }
        }

        /// <summary>
        /// Copies Foreground into the font every time; the inequality check in font_PropertyChanged
        /// keeps the two handlers from calling each other forever.
        /// </summary>
        protected void Colors_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Foreground":
                    {
                        this.font.Color = this.Colors.Foreground;
                        break;
                    }
            }
        }

        #endregion
    }
}

/*
 * Describes the font used for label text (family, weight, style, stretch, size, colour and
 * decorations) and turns it into a WPF Typeface for drawing. WriteXml and ReadXml round-trip it as
 * a self-contained element named after the class, with each setting as an attribute. The
 * decorations add one more attribute to the same element. Changes to the decoration flags are
 * re-raised as a "Decorations" change on the font, so a binding to the font notices them.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Windows.Media;
using System.ComponentModel;
using System.Windows;


namespace PriraVik.Label.PaperLabel
{
    [Serializable]
    public class Fontz : INotifyPropertyChanged, ICloneable, IXmlSerializable
    {
        #region EntityStorageClasses
        Colour _color;
        string _familyName;
        FontzWeight _weight;
        FontzStyles _style;
        FontzStretchs _strecth;
        FontzTextDecoration _decorations;
        double _size;
        #endregion

        /// <summary>
        /// The element name comes from NameSpaceName.CleanName, which strips the namespace and
        /// leaves "Fontz", and ReadXml matches on that same name. Colour writes its bytes in
        /// A,B,G,R order and ParseString reads them back in that order.
        /// </summary>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            string localName = NameSpaceName.CleanName(this.GetType());
            writer.WriteStartElement(localName);
            writer.WriteAttributeString("Family", this._familyName);
            writer.WriteAttributeString("Style", this._style.ToString());
            writer.WriteAttributeString("Stretch", this._strecth.ToString());
            writer.WriteAttributeString("Size", this._size.ToString());
            writer.WriteAttributeString("Weight", this._weight.ToString());
            writer.WriteAttributeString("Color", this._color.FormatString());
            // Called before WriteEndElement so its TextDecoration attribute still goes on this
            // element's start tag.
            _decorations.WriteXml(writer);
            writer.WriteEndElement();
        }
        public void ReadXml(System.Xml.XmlReader reader)
        {
            string localName = NameSpaceName.CleanName(this.GetType());
            //Caller must move to the element.
            if (reader.MoveToContent() == XmlNodeType.Element
                && reader.LocalName == localName)
            {
                string family = reader["Family"];
                string style = reader["Style"];
                string stretch = reader["Stretch"];
                string size = reader["Size"];
                string weight = reader["Weight"];
                string color = reader["Color"];
                _familyName = family;


                // A failed TryParse stores the type's default rather than keeping the old value,
                // so an unreadable Size becomes 0, not 11.
                Enum.TryParse(style, out _style);
                Enum.TryParse(stretch, out _strecth);
                double.TryParse(size, out _size);
                Enum.TryParse(weight, out _weight);
                _color.ParseString(color);

                _decorations.ReadXml(reader);
                // The element holds only attributes, so one Read moves past it to whatever
                // follows.
                reader.Read(); //move through my end element!
            }
        }
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }


        /// <summary>
        /// Colour and decorations are cloned so the copy does not share them. The other settings
        /// are values or strings.
        /// </summary>
        public object Clone()
        {
            return new Fontz() { Color = (Colour)this.Color.Clone(), Decorations = (FontzTextDecoration)this.Decorations.Clone(), FamilyName = this.FamilyName, Size = this.Size, Strecth = this.Strecth, Style = this.Style, Weight = this.Weight };
        }

        #region PublicStorageMethods
        public string FamilyName { get { return _familyName; } set { _familyName = value; OnPropertyChanged("FamilyName"); } }
        public FontzWeight Weight { get { return _weight; } set { _weight = value; OnPropertyChanged("Weight"); } }
        public FontzStyles Style { get { return _style; } set { _style = value; OnPropertyChanged("Style"); } }
        public FontzStretchs Strecth { get { return _strecth; } set { _strecth = value; OnPropertyChanged("Strecth"); } }
        /// <summary>
        /// The old decoration object is unhooked before the new one is hooked, so a replaced
        /// instance no longer raises "Decorations" on this font.
        /// </summary>
        public FontzTextDecoration Decorations { get { return _decorations; } set { if (_decorations != null) { _decorations.PropertyChanged -= value_PropertyChanged; } _decorations = value; OnPropertyChanged("Decorations"); if (value != null) { value.PropertyChanged += value_PropertyChanged; } } }



        void value_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("Decorations");
        }

        public double Size { get { return _size; } set { _size = value; OnPropertyChanged("Size"); } }
        public Colour Color { get { return _color; } set { _color = value; OnPropertyChanged("Color"); } }
        #endregion


        public System.Windows.Media.Typeface TypeFace
        {
            get
            {
                // Weight goes through FontzWeights, which falls back to Normal. Style and stretch
                // are converted from their enum names, so those names must be ones WPF's
                // converters accept, such as Italic or Condensed.
                FontWeight w = FontzWeights.Convert(this.Weight);

                FontStyleConverter fsc = new FontStyleConverter();
                FontStyle fs = (FontStyle)fsc.ConvertFromString(_style.ToString());

                FontStretchConverter fxc = new FontStretchConverter();
                FontStretch fx = (FontStretch)fxc.ConvertFromString(_strecth.ToString());

                return new System.Windows.Media.Typeface(new System.Windows.Media.FontFamily(this.FamilyName), fs, w, fx);

            }
        }

        public Fontz()
        {
            // Defaults are 11-unit Arial with normal weight, style and stretch, in black, with no
            // decorations.
            FamilyName = "Arial";
            Weight = FontzWeight.Normal;
            Style = FontzStyles.Normal;
            Strecth = FontzStretchs.Normal;
            Decorations = new FontzTextDecoration();
            Size = 11;
            Color = ColorConverters.Convert(System.Windows.Media.Colors.Black);
            Decorations.PropertyChanged += Decorations_PropertyChanged;
        }

        void Decorations_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("Decorations");
        }






        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyname)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyname));
            }
        }
    }
}

/*
 * Holds a label item's background and foreground Colour, defaulting to a white background and
 * black foreground. Replacing either colour raises PropertyChanged, and both are written as
 * attributes of one XML element. ReadXml parses into the Colour instances already held instead of
 * assigning new ones. It therefore relies on the constructor having created them, and it raises no
 * change event.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace PriraVik.Label.PaperLabel
{
    /// <summary>
    /// Implements INotifyPropertyChanged so when we change our colors they are reflected
    /// </summary>
    [Serializable]
    public class Colors : INotifyPropertyChanged, ICloneable, IXmlSerializable
    {
        #region IClonable
        /// <summary>
        /// Each Colour is cloned, so editing the copy leaves the source untouched. Event
        /// subscribers are not carried over to the new Colors.
        /// </summary>
        public object Clone()
        {
            return new Colors()
            {
                Background = (Colour)this.Background.Clone(),
                Foreground = (Colour)this.Foreground.Clone()
            };
        }
        #endregion

        #region IXmlSerializable Methods
        public void WriteXml(XmlWriter writer)
        {
            string cleanname = NameSpaceName.CleanName(this.GetType());
            writer.WriteStartElement(cleanname);

            // FormatString here and ParseString in ReadXml must use the same text form for a round
            // trip.
            writer.WriteAttributeString("Background", this._background.FormatString());
            writer.WriteAttributeString("Foreground", this._foregound.FormatString());

            writer.WriteEndElement();
        }

        public void ReadXml(XmlReader reader)
        {
            string cleanname = NameSpaceName.CleanName(this.GetType());

            // Reads only when the current element is named after this type; otherwise both colours
            // keep their current values.
            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == cleanname)
            {
                this._background.ParseString(reader["Background"]);
                this._foregound.ParseString(reader["Foreground"]);
            }
        }

        public XmlSchema GetSchema()
        {
            return (null);
        }

        #endregion

        private Colour _background;
        private Colour _foregound;

        /// <summary>
        /// background color
        /// </summary>
        public Colour Background
        {
            get { return _background; }
            set
            {
                _background = value;
                OnPropertyChanged("Background");
            }
        }

        /// <summary>
        /// foreground color
        /// </summary>
        public Colour Foreground
        {
            get { return _foregound; }
            set
            {
                _foregound = value;
                OnPropertyChanged("Foreground");
            }
        }
        /// <summary>
        /// constructor that creates default background and foreground colors
        /// </summary>
        public Colors()
        {
            // Assigning through the properties raises PropertyChanged, but nothing can be
            // subscribed yet during construction.
            this.Background = ColorConverters.Convert(System.Windows.Media.Colors.White);
            this.Foreground = ColorConverters.Convert(System.Windows.Media.Colors.Black);
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyname)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyname));
            }
        }

        #endregion
    }
}

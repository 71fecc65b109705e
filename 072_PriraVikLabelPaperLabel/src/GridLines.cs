/*
 * Holds the designer grid setting, namely whether the grid is shown and its spacing. It
 * round-trips as an empty GridLines element with Enabled and Size attributes.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.ComponentModel;

namespace PriraVik.Label.PaperLabel
{
    public class GridLines : INotifyPropertyChanged, ICloneable, IXmlSerializable
    {
        bool _isEnabled;
        int _size;
             
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            string localName = NameSpaceName.CleanName(this.GetType());
            writer.WriteStartElement(localName);
            // bool.ToString writes "True" or "False", which bool.TryParse reads back.
            writer.WriteAttributeString("Enabled", IsEnabled.ToString());
            writer.WriteAttributeString("Size", Size.ToString());
            writer.WriteEndElement();             
        }
        public void ReadXml(System.Xml.XmlReader reader)
        {
            string localName = NameSpaceName.CleanName(this.GetType());
            //Caller must move to the element.
            if (reader.MoveToContent() == XmlNodeType.Element
                && reader.LocalName == localName)
            {
                string enabled = reader["Enabled"];
                string size = reader["Size"];
                // Values go straight into the fields, so reading raises no PropertyChanged. A
                // missing or unparsable attribute leaves false or 0.
                bool.TryParse(enabled, out _isEnabled);
                int.TryParse(size, out _size);
                // The element has no children, so one Read moves past it.
                reader.Read(); //move through my element.
            }
        }
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }


        public bool IsEnabled { get { return _isEnabled; } set { _isEnabled = value; OnPropertyChanged("IsEnabled"); } }
        public int Size { get { return _size; } set { _size = value; OnPropertyChanged("Size"); } }

        public GridLines()
        {
            // Off by default, with a spacing of 10.
            IsEnabled = false;
            Size = 10;
        }



        public object Clone()
        {
            return new GridLines() { IsEnabled = this.IsEnabled, Size = this.Size };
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

/*
 * An oval label item with width, height, outline thickness and an optional dash pattern. WriteXml
 * puts these on an OvalItem element as a "Size" triple and a "Dash" list. Both use the invariant
 * culture, so a decimal point is written on any machine. The base class then adds its attributes
 * and parts inside the same element. ReadXml parses the same two attributes and hands the rest to
 * the base class.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.ComponentModel;
using System.Globalization;

namespace PriraVik.Label.PaperLabel
{
    [Serializable]
    public class OvalItem : BaseLabelItem, INotifyPropertyChanged, ICloneable, IXmlSerializable
    {
        int _Thickness;
        double _Width;
        double _Height;
        List<double> _DashSpacing;


        /// <summary>
        /// The dash list is handed over as the same List object, so the copy and the original share
        /// it.
        /// </summary>
        public new object Clone()
        {
            return new OvalItem() { Border = (PriraVik.Label.PaperLabel.Borders)this.Border.Clone(), Colors = (PriraVik.Label.PaperLabel.Colors)this.Colors.Clone(), DashLineSpacing = this.DashLineSpacing, Height = this.Height, Width = this.Width, isColorUsed = this.isColorUsed, isPositionUsed = this.isPositionUsed, isRotationUsed = this.isRotationUsed, isOpacityUsed = this.isOpacityUsed, Position = (PriraVik.Label.PaperLabel.Position)this.Position.Clone(), Rotation = (PriraVik.Label.PaperLabel.Rotations)this.Rotation.Clone(), Thickness = this.Thickness, UniqueId = this.UniqueId };
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            string localName = NameSpaceName.CleanName(this.GetType());
            // "Size" packs width, height and thickness, so 25.5, 10 and 2 give "25.5,10,2".
            writer.WriteStartElement(localName);
            //custom writing starts!
            //write the width height thickness in
            writer.WriteAttributeString("Size", _Width.ToString(CultureInfo.InvariantCulture) + "," + _Height.ToString(CultureInfo.InvariantCulture) + "," + _Thickness.ToString(CultureInfo.InvariantCulture));

            //write out dash spacing
            string dash = "";
            // Joins the dash lengths with commas, so 4 and 2 give "4,2". An empty list writes an
            // empty attribute.
            foreach (double d in _DashSpacing)
            {
                if (dash.Length > 0)
                {
                    dash = dash + "," + d.ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    dash = d.ToString(CultureInfo.InvariantCulture);
                }
            }
            writer.WriteAttributeString("Dash", dash);

            base.WriteXml(writer);
            //custom writing ends
            writer.WriteEndElement();
        }
        public void ReadXml(System.Xml.XmlReader reader)
        {
            // Unlike Fontz, GridLines and ImageItem, this does not check the element name, so the
            // reader must already be on the OvalItem element. The Size value must hold the three
            // parts WriteXml writes.
            string baitAndSwitch = reader["Size"];
            if (baitAndSwitch != null)
            {
                string[] array = baitAndSwitch.Split(',');
                double.TryParse(array[0], NumberStyles.Float, CultureInfo.InvariantCulture, out _Width);
                double.TryParse(array[1], NumberStyles.Float, CultureInfo.InvariantCulture, out _Height);
                int.TryParse(array[2], out _Thickness); 
                
           }

            string dash = reader["Dash"];
            if (dash != null)
            {
                // Empty and unparsable entries are skipped. Values are appended to the existing
                // list, which the constructor leaves empty.
                string[] list = dash.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string od in list)
                {
                    double f = 0;
                    if (double.TryParse(od, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
                    {
                        _DashSpacing.Add(f);
                    }
                }
            }
            // Runs last because the base reads from this same element and then moves the reader
            // on.
            base.ReadXml(reader);
        }
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }


        public int Thickness { get { return _Thickness; } set { _Thickness = value; OnPropertyChanged("Thickness"); } }
        public double Width { get { return _Width; } set { _Width = value; OnPropertyChanged("Width"); } }
        public double Height { get { return _Height; } set { _Height = value; OnPropertyChanged("Height"); } }
        public List<double> DashLineSpacing { get { return _DashSpacing; } set { _DashSpacing = value; OnPropertyChanged("DashLineSpacing"); } }

        public OvalItem()
        {
            // Fields are set directly. The UniqueId from the base constructor is replaced by one
            // made with the OvalItem prefix.
            _Thickness = 1;
            _Height = 10;
            _Width = 10;
            _DashSpacing = new List<double>();
            UniqueId = UniqueIDs.CreateID("OvalItem");
            isOpacityUsed = false;
        }

        /// <summary>
        /// This event is separate from the base one, and nothing forwards base changes to it. So
        /// base setters such as Position notify only subscribers of the base event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        protected new void OnPropertyChanged(string propertyname)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyname));
            }
        }
    }
}

/*
 * A rectangle label item built on BaseLabelItem, with width, height, an integer thickness and
 * optional dash spacing. Its XML form follows the same layout as the line item: Size and Dash
 * attributes on the element, followed by whatever the base class writes. ReadXml reads the same
 * two attributes before handing the reader to the base. Clone copies all settable values into a
 * new instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Xml;
using System.Globalization;



namespace PriraVik.Label.PaperLabel
{
    [Serializable]
    public class Rectangle : BaseLabelItem, INotifyPropertyChanged, ICloneable, IXmlSerializable
    {

        #region Serialization

        public void WriteXml(XmlWriter writer)
        {
            string n = NameSpaceName.CleanName(GetType());

            writer.WriteStartElement(n);
            // The order is width, height, thickness, so a default rectangle writes "25,25,1".
            writer.WriteAttributeString("Size", _width.ToString(CultureInfo.InvariantCulture) + "," + _height.ToString(CultureInfo.InvariantCulture) + "," + _thickness.ToString(CultureInfo.InvariantCulture));

            // Dash values are joined with commas, so [3, 1.5] becomes "3,1.5", and an empty list
            // writes an empty attribute.
            string dash = "";
            foreach (double i in _DashSpacing)
            {
                if (dash.Length > 0)
                    dash = dash + "," + i.ToString(CultureInfo.InvariantCulture);
                else
                    dash = i.ToString(CultureInfo.InvariantCulture);
            }

            writer.WriteAttributeString("Dash", dash);

            // The attributes are written first because XmlWriter rejects attributes once the
            // element has content, and base.WriteXml may add content.
            base.WriteXml(writer);

            writer.WriteEndElement();


        }



        public void ReadXml(XmlReader reader)
        {
            string size = reader["Size"];
            if (size != null)
            {
                string[] sp = size.Split(new char[] { ',' });
                double.TryParse(sp[0], NumberStyles.Float, CultureInfo.InvariantCulture, out _width);
                double.TryParse(sp[1], NumberStyles.Float, CultureInfo.InvariantCulture, out _height);
                // Thickness is an int parsed with Int32.TryParse, so text such as "1.5" fails to
                // parse and leaves 0.
                Int32.TryParse(sp[2], out _thickness);

            }

            string dash = reader["Dash"];
            if (dash != null)
            {
                // Parsed values are added to the existing list, which a new instance starts empty.
                // Empty or unparsable entries are skipped.
                string[] sp2 = dash.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string s in sp2)
                {
                    double d = 0;
                    if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                        _DashSpacing.Add(d);
                }
            }

            base.ReadXml(reader);
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }


        #endregion



        public object Clone()
        {
            // UniqueId is copied over the id the constructor created, and the dash list is shared
            // by reference between the source and the clone.
            return new Rectangle()
            {

                Border = (Borders)this.Border.Clone(),
                Colors = (Colors)this.Colors.Clone(),
                DashLineSpacing = this.DashLineSpacing,
                Height = this.Height,
                isColorUsed = this.isColorUsed,
                isPositionUsed = this.isPositionUsed,
                isRotationUsed = this.isRotationUsed,
                isOpacityUsed = this.isOpacityUsed,
                Position = (Position)this.Position.Clone(),
                Rotation = (Rotations)this.Rotation.Clone(),
                Thickness = this.Thickness,
                UniqueId = this.UniqueId,
                Width = this.Width
            };
        }

        #region Fields
        private double _width;
        private double _height;
        private int _thickness;
        private List<double> _DashSpacing;
        #endregion


        #region Properties

        public double Width
        {
            get
            {
                return _width;
            }

            set
            {
                _width = value;
                OnPropertyChanged("Width");
            }
        }

        public double Height
        {
            get
            {
                return _height;
            }

            set
            {
                _height = value;
                OnPropertyChanged("Height");
            }
        }

        public int Thickness
        {
            get
            {
                return _thickness;
            }

            set
            {
                _thickness = value;
                OnPropertyChanged("Thickness");
            }
        }

        public List<double> DashLineSpacing
        {
            get
            {
                return _DashSpacing;
            }

            set
            {
                _DashSpacing = value;
                OnPropertyChanged("DashLineSpacing");
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The defaults are 25 x 25 with thickness 1, plus a new id based on "RectangleItem".
        /// </summary>
        public Rectangle()
        {
            _DashSpacing = new List<double>();
            _thickness = 1;
            _height = 25;
            _width = 25;
            UniqueId = UniqueIDs.CreateID("RectangleItem");
            isOpacityUsed = false;
        }
        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyname)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyname));
        }

        #endregion

    }
}

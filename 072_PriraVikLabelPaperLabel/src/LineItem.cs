/*
 * Models a straight line label item on top of the shared BaseLabelItem state, with a length, a
 * thickness, a direction and optional dash spacing. Length and Direction together produce the
 * read-only XLength and YLength, so both setters also raise change notifications for those derived
 * values. WriteXml and ReadXml store size and dash values as comma-separated invariant-culture
 * attributes and then pass the same element to the base class. Clone copies every settable value
 * into a new instance.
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
    public class LineItem : BaseLabelItem, INotifyPropertyChanged, ICloneable, IXmlSerializable
    {

        #region Serialization

        public void WriteXml(XmlWriter writer)
        {
            string n = NameSpaceName.CleanName(this.GetType());
            writer.WriteStartElement(n);
            // Size packs three values in a fixed order: length, thickness, then the direction
            // name. For example, length 10, thickness 1 and Horizontal give "10,1,Horizontal", and
            // ReadXml splits on commas and reads them back by position.
            writer.WriteAttributeString("Size", _length.ToString(CultureInfo.InvariantCulture) + "," + _thickness.ToString(CultureInfo.InvariantCulture) + "," + _direction.ToString());

            // Dash values are joined with commas and have no trailing separator, so [4, 2] becomes
            // "4,2" and an empty list writes an empty attribute.
            string dash = "";
            foreach (double i in _DashSpacing)
            {
                if (dash.Length > 0)
                    dash = dash + "," + i.ToString(CultureInfo.InvariantCulture);
                else
                    dash = i.ToString(CultureInfo.InvariantCulture);
            }

            writer.WriteAttributeString("Dash", dash);

            // The subclass attributes are written before base.WriteXml so they stay ahead of any
            // child content the base writes, because XmlWriter rejects attributes after content.
            base.WriteXml(writer);
            writer.WriteEndElement();

        }


        public void ReadXml(XmlReader reader)
        {
            string size = reader["Size"];
            if (null != size)
            {
                string[] sp = size.Split(new char[] { ',' });
                // Invariant culture matches WriteXml, so '.' is the decimal mark whatever the
                // machine settings are. A value that does not parse leaves the field at 0.
                double.TryParse(sp[0], NumberStyles.Float, CultureInfo.InvariantCulture, out _length);
                double.TryParse(sp[1], NumberStyles.Float, CultureInfo.InvariantCulture, out _thickness);
                // This matches the enum member name written by WriteXml; if parsing fails, the
                // direction becomes the enum's default value.
                Enum.TryParse<Direction>(sp[2], out _direction);
            }

            string dash = reader["Dash"];
            if (dash != null)
            {
                // RemoveEmptyEntries turns an empty Dash attribute into no entries. Parsed values
                // are appended to the existing list, which a new instance starts empty, and
                // entries that do not parse are skipped.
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

        public object Clone()
        {
            // Each value goes through its setter, so the new instance raises change notifications
            // while it is filled. UniqueId overwrites the id the constructor just created, so the
            // clone carries the source's id, and DashLineSpacing is assigned by reference, so both
            // instances share one list.
            return new LineItem()
            {
                Border = (Borders)this.Border.Clone(),
                Colors = (Colors)this.Colors.Clone(),
                DashLineSpacing = this.DashLineSpacing,
                Direction = this.Direction,                
                isColorUsed = this.isColorUsed,
                isPositionUsed = this.isPositionUsed,
                isRotationUsed = this.isRotationUsed,
                isOpacityUsed = this.isOpacityUsed,
                Length = this.Length,
                Position = (Position)this.Position.Clone(),
                Rotation = (Rotations)this.Rotation.Clone(),
                Thickness = this.Thickness,
                UniqueId = this.UniqueId
            };
        }
        #endregion

        #region Fields


        private double _length;
        private double _thickness;
        private Direction _direction;
        private List<double> _DashSpacing;

        #endregion

        #region Properties

        public Direction Direction
        {
            get
            {
                return _direction;
            }

            set
            {
                _direction = value;
                OnPropertyChanged("Direction");
                LengthDirectionChanged();
            }
        }

        /// <summary>
        /// XLength and YLength have no setters, so their change notifications come from here
        /// whenever Length or Direction changes.
        /// </summary>
        private void LengthDirectionChanged()
        {
            OnPropertyChanged("XLength");
            OnPropertyChanged("YLength");
        }



        /// <summary>
        /// Only a horizontal line has an X extent. Length 10 with Horizontal gives XLength 10 and
        /// YLength 0, and with Vertical it is the reverse.
        /// </summary>
        public double XLength
        {
            get
            {
                if (Direction == PriraVik.Label.PaperLabel.Direction.Horizontal)
                    return Length;
                else
                    return 0;

            }
        }

        public double YLength
        {
            get
            {
                if (Direction == PriraVik.Label.PaperLabel.Direction.Vertical)
                    return Length;
                else
                    return 0;
            }
        }

        public double Length
        {
            get
            {
                return _length;
            }

            set
            {
                _length = value;
                OnPropertyChanged("Length");
                LengthDirectionChanged();
            }
        }




        public double Thickness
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
        /// The id created here is later replaced by the initializer in Clone when this instance is
        /// built as a copy.
        /// </summary>
        public LineItem()
        {
            // set up defaults
            _length = 10;
            _thickness = 1;
            _DashSpacing = new List<double>();
            this.UniqueId = UniqueIDs.CreateID("LineItem");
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

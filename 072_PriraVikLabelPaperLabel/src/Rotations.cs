/*
 * Stores a rotation angle and the centre point it turns around, raising PropertyChanged on each
 * set. Both values are persisted together as one comma-separated attribute.
 */
using System;

using System.ComponentModel;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace PriraVik.Label.PaperLabel
{
    [Serializable]
    public class Rotations : INotifyPropertyChanged, ICloneable
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(String propertyname)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyname));
            }
        }

        private double _rotateAngle;
        public double RotationAngle { get { return _rotateAngle; } set { _rotateAngle = value; OnPropertyChanged("RotationAngle"); } }

        private Point _centerPoint;
        public Point RotationCenterPoint { get { return _centerPoint; } set { _centerPoint = value; OnPropertyChanged("RotationCenterPoint"); } }

        public Rotations()
        {
            RotationAngle = 0;
            RotationCenterPoint = new Point();
        }

        public object Clone()
        {
            // The copy gets its own centre point, so moving one item's centre does not move the
            // other's.
            Rotations rotations = new Rotations()
            {
                RotationAngle = RotationAngle,
                RotationCenterPoint = (Point)RotationCenterPoint.Clone()
            };
            return rotations;
        }
        public void WriteXml(XmlWriter writer)
        {
            string elementName = NameSpaceName.CleanName(this.GetType());
            writer.WriteStartElement(elementName);
            // Invariant formatting makes the value read back the same under any culture. For
            // example, 45 degrees about (10.5, 20) is written as "45,10.5,20".
            writer.WriteAttributeString("Rotation", _rotateAngle.ToString(CultureInfo.InvariantCulture) + "," + _centerPoint.X.ToString(CultureInfo.InvariantCulture) + "," + _centerPoint.Y.ToString(CultureInfo.InvariantCulture));
            writer.WriteEndElement();
        }

        /// <summary>
        /// Expects all three comma-separated parts. A part that fails to parse becomes 0. Values go
        /// straight into the fields, so no change events are raised. A missing Rotation attribute
        /// leaves the current values in place.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            string elementName = NameSpaceName.CleanName(this.GetType());
            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == elementName)
            {
                string s = reader["Rotation"];
                if (s != null)
                {
                    double x;
                    double y = 0;
                    string[] d = s.Split(new char[] { ',' });
                    double.TryParse(d[0], NumberStyles.Float, CultureInfo.InvariantCulture, out _rotateAngle);
                    double.TryParse(d[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x);
                    double.TryParse(d[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y);
                    _centerPoint.X = x;
                    _centerPoint.Y = y;
                }
            }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }
    }
}

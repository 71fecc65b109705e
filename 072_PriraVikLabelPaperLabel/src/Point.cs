/*
 * A two-coordinate value with change notification, written as one element holding an "x,y"
 * attribute. Its element name is the full type name from GetType().ToString(), namespace included,
 * and ReadXml looks for exactly that name.
 */
using System;

using System.ComponentModel;
using System.Xml.Serialization;
using System.Xml;
using System.Globalization;

namespace PriraVik.Label.PaperLabel
{
    [Serializable]
    public class Point : INotifyPropertyChanged, ICloneable, IXmlSerializable        
    {

        public object Clone()
        {
            return new Point() { X = this.X, Y = this.Y };
        }


        #region Serialization
        
        public void WriteXml(XmlWriter writer)
        {
            string n = GetType().ToString();
            writer.WriteStartElement(n);
            // Invariant culture keeps '.' as the decimal mark, so the comma that separates X and Y
            // never appears inside a number.
            writer.WriteAttributeString("Point", _x.ToString(CultureInfo.InvariantCulture) + "," + _y.ToString(CultureInfo.InvariantCulture));
            writer.WriteEndElement();
        }

        public void ReadXml(XmlReader reader)
        {
            string n = GetType().ToString();

            // Only the attributes are read and the reader is not advanced. Fields are set directly
            // without raising PropertyChanged, and a failed parse leaves that coordinate at 0.
            if ((reader.MoveToContent() == XmlNodeType.Element) && (reader.LocalName == n))
            {
                string pointString = reader["Point"];
                if (pointString != null)
                {
                    string[] sp = pointString.Split(new char[] { ',' });
                    double.TryParse(sp[0], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out _x);
                    double.TryParse(sp[1], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out _y);
                }
            }
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }


        #endregion

        #region Properties
        private double _x;

        public double X
        {
            get
            {

                return _x;
            }

            set
            {
                _x = value;
                OnPropertyChanged("X");
            }
        }


        private double _y;

        public double Y
        {
            get
            {
                return _y;
            }

            set
            {
                _y = value;
                OnPropertyChanged("Y");
            }
        }
        #endregion

        #region Constructors

        public Point()
        {
            this.X = 0;
            this.Y = 0;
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

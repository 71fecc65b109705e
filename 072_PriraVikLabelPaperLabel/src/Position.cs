/*
 * Stores an item's top and left offsets and writes them as a single "top,left" attribute on an
 * element named through NameSpaceName.CleanName. Clone is a plain method here that returns a new
 * instance with both values copied, and every setter raises its own change notification.
 */
using System;

using System.ComponentModel;
using System.Globalization;
using System.Xml.Serialization;
using System.Xml;

using System.Windows;

namespace PriraVik.Label.PaperLabel
{
    [Serializable]
    public class Position : INotifyPropertyChanged, IXmlSerializable
    {

        public object Clone()
        {
            return new Position() { Left = this.Left, Top = this.Top };
        }

        #region Serialization

        public void WriteXml(XmlWriter writer)
        {

            string n = NameSpaceName.CleanName(this.GetType());
            writer.WriteStartElement(n);
            // Top is written first and ReadXml reads the two halves in the same order, so Top 5
            // and Left 12.5 give "5,12.5".
            writer.WriteAttributeString("Position", (_top.ToString(CultureInfo.InvariantCulture) + "," + _left.ToString(CultureInfo.InvariantCulture)));
            writer.WriteEndElement();

        }

        public void ReadXml(XmlReader reader)
        {
            string n = NameSpaceName.CleanName(this.GetType());
            // The element name must match the cleaned type name. Attributes are read without
            // moving the reader, and a failed parse sets that value to 0.
            if ((reader.MoveToContent() == XmlNodeType.Element) && (reader.LocalName == n))
            {
                string position = reader["Position"];

                if (position != null)
                {
                    string[] sp = position.Split(new char[] { ',' });
                    double.TryParse(sp[0], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out _top);
                    double.TryParse(sp[1], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out _left);
                }
            }
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }


        #endregion



        #region Properties

        private double _top;

        public double Top
        {
            get
            {
                return _top;
            }

            set
            {
                _top = value;
                OnPropertyChanged("Top");
            }
        }

        private double _left;

        public double Left
        {
            get
            {
                return _left;
            }

            set
            {
                _left = value;
                OnPropertyChanged("Left");
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// With both defaults this does the same as the parameterless constructor; a call with no
        /// arguments binds to the parameterless one.
        /// </summary>
        public Position(double top = 0, double left = 0)
        {
            Top = top;
            Left = left;
        }


        public Position()
        {
            this.Top = 0;
            this.Left = 0;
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

/*
 * Holds the four page margins plus a display flag, and raises a change notification whenever any
 * property is set. WriteXml stores the four sides as attributes of one empty element. ReadXml
 * reads them back only when the reader is on an element with the same cleaned type name, and it
 * does not advance the reader afterwards.
 */
using System;


using System.ComponentModel;
using System.Xml.Serialization;
using System.Xml;



namespace PriraVik.Label.PaperLabel
{
    [Serializable]
    public class Margin : INotifyPropertyChanged, ICloneable, IXmlSerializable
    {

        public object Clone()
        {
            // DisplayMargin is copied as well, even though it is not part of the XML.
            return new Margin()
            {
                Left = this.Left,
                Right = this.Right,
                Top = this.Top,
                Bottom = this.Bottom,
                DisplayMargin = DisplayMargin
            };
        }



        #region Serialization

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(NameSpaceName.CleanName(this.GetType()));
            // Values are written in the current culture's number format, which is the same format
            // ReadXml parses with.
            writer.WriteAttributeString("Left", _Left.ToString());
            writer.WriteAttributeString("Right", _Right.ToString());
            writer.WriteAttributeString("Top", _Top.ToString());
            writer.WriteAttributeString("Bottom", _Bottom.ToString());

            writer.WriteEndElement();
        }

        public void ReadXml(XmlReader reader)
        {
            // MoveToContent skips to the next content node; on any other element every side keeps
            // its current value. DisplayMargin is never read, so it keeps whatever the instance
            // already holds.
            if ((reader.MoveToContent() == XmlNodeType.Element) && (reader.LocalName == NameSpaceName.CleanName(this.GetType())))
            {
                // Fields are set directly, so values loaded from XML raise no PropertyChanged. A
                // missing or unparsable attribute sets that side to 0.
                double.TryParse(reader["Left"], out _Left);
                double.TryParse(reader["Right"], out _Right);
                double.TryParse(reader["Top"], out _Top);
                double.TryParse(reader["Bottom"], out _Bottom);         
            }
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        #endregion


        #region Properties
        private bool _DisplayMargin;

        public bool DisplayMargin
        {
            get
            {
                return _DisplayMargin;
            }

            set
            {
                _DisplayMargin = value;
                OnPropertyChanged("DisplayMargin");
            }
        }


        private double _Left;

        public double Left
        {
            get
            {
                return _Left;
            }

            set
            {
                _Left = value;
                OnPropertyChanged("Left");
            }
        }

        private double _Right;

        public double Right
        {
            get
            {
                return _Right;
            }

            set
            {
                _Right = value;
                OnPropertyChanged("Right");
            }
        }

        private double _Top;

        public double Top
        {
            get
            {
                return _Top;
            }

            set
            {
                _Top = value;
                OnPropertyChanged("Top");
            }
        }

        private double _Bottom;

        public double Bottom
        {
            get
            {
                return _Bottom;
            }

            set
            {
                _Bottom = value;
                OnPropertyChanged("Bottom");
            }
        }



        #endregion

        #region Constructor


        public Margin()
        {
            // Every side defaults to 0.25.
            Right = Left = Top = Bottom = 0.25;
            DisplayMargin = false;
            
        }

        /// <summary>
        /// The order is Left, Top, Right, Bottom, so the defaults give "0.25x0.25x0.25x0.25" under
        /// a culture that uses '.' for decimals.
        /// </summary>
        public override string ToString()
        {
            return  Left.ToString() + "x" + Top.ToString() + "x" + Right.ToString() + "x" + Bottom.ToString();     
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

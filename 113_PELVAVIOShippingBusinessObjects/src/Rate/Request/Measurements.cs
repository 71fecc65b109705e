/*
 * Size and weight of one piece, written under pieceMeasurements as length, width, height and
 * weight elements.
 */
using System;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.Rate.Request
{
    /// <summary>
    /// non-negative numbers up to 2 decimal places to be specified as Centimetres
    /// </summary>
    [Serializable]
    public class Measurements : BaseModel
    {
        #region Declarations

        /// <summary>
        /// Doubles default to zero and, unlike null strings, are always written, so an unset
        /// dimension goes out as 0.
        /// </summary>
        private double _Length;
        private double _Width;
        private double _Height;
        private double _Weight;
        
        #endregion

        #region Constructors

        public Measurements() { }
        
        #endregion

        #region Properties

        /// <summary>
        /// The setters accept any double; nothing here rounds to two places or rejects negatives,
        /// so callers must keep to the documented units and range.
        /// </summary>
        [XmlElement("length")]
        public double Length
        {
            get { return this._Length; }
            set { this._Length = value; OnPropertyChanged("Length"); }
        }

        [XmlElement("width")]
        public double Width
        {
            get { return this._Width; }
            set { this._Width = value; OnPropertyChanged("Width"); }
        }

        [XmlElement("height")]
        public double Height
        {
            get { return this._Height; }
            set { this._Height = value; OnPropertyChanged("Height"); }
        }

        /// <summary>
        /// non-negative numbers up to 2 decimal places to be specified as Kilograms
        /// </summary>
        [XmlElement("weight")]
        public double Weight
        {
            get { return this._Weight; }
            set { this._Weight = value; OnPropertyChanged("Weight"); }
        }

        #endregion
    }
}

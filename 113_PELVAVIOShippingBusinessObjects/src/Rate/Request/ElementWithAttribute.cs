/*
 * Maps to an XML element whose text content is Value and whose format attribute is Format.
 */
using System;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.Rate.Request
{
    [Serializable]
    public class ElementWithAttribute : BaseModel
    {
        #region Declarations

        private string _Format;
        private string _Value;

        #endregion

        #region Constructors

        public ElementWithAttribute() { }

        #endregion

        #region Properties

        /// <summary>
        /// Date/Time/Decimal format
        /// </summary>
        [XmlAttribute("format")]
        public string Format
        {
            get { return this._Format; }
            set { this._Format = value; OnPropertyChanged("Format"); }
        }

        /// <summary>
        /// XmlText puts the value inside the element itself, e.g. Format "0.00" and Value "12.50"
        /// give format="0.00" on the element with 12.50 as its text, and the element name comes
        /// from the property that holds this object.
        /// </summary>
        [XmlText]
        public string Value
        {
            get { return this._Value; }
            set { this._Value = value; OnPropertyChanged("Value"); }
        }

        #endregion
    }
}

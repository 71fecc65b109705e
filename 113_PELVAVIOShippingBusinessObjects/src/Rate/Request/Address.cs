/*
 * Location used for the sender and delivery ends of a price check, serialized as country, town and
 * postcode elements.
 */
using System;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.Rate.Request
{
    [Serializable]
    public class Address : BaseModel
    {
        #region Declarations

        private string _CountryCode;
        private string _Town;
        private string _Postal;

        #endregion

        #region Constructors

        /// <summary>
        /// Nothing is initialized, so an unset field is null and its element is left out when
        /// serialized; each setter notifies even when the value is unchanged.
        /// </summary>
        public Address() { }

        #endregion

        #region Properties

        [XmlElement("country")]
        public string CountryCode
        {
            get { return this._CountryCode; }
            set { this._CountryCode = value; OnPropertyChanged("CountryCode"); }
        }

        [XmlElement("town")]
        public string Town
        {
            get { return this._Town; }
            set { this._Town = value; OnPropertyChanged("Town"); }
        }

        [XmlElement("postcode")]
        public string Postal
        {
            get { return this._Postal; }
            set { this._Postal = value; OnPropertyChanged("Postal"); }
        }

        #endregion
    }
}

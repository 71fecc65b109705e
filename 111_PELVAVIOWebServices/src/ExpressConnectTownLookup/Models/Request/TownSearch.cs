/*
 * Holds the town search criteria that the lookup client serializes to XML inside a
 * TownSearchRequest; each setter stores its value and then raises a property-changed notification
 * with the property name.
 */
using System;
using System.Xml.Serialization;

namespace PELVAVIO.WebServices.ExpressConnectTownLookup.Models.Request
{
    [Serializable]
    public class TownSearch : WebServices.Models.BaseModel
    {
        #region Memeber Variables

        private string _Country;
        private string _City;
        private string _PostalCode;

        #endregion // Member Variables

        #region Properties

        [XmlElement("country")]
        public string Country
        {
            get { return _Country; }
            set { _Country = value;
                OnPropertyChanged("Country");
            }
        }

        /// <summary>
        /// The property is City but the XML element is town; the attribute, not the property name,
        /// decides what is sent.
        /// </summary>
        [XmlElement("town")]
        public string City
        {
            get { return _City; }
            set { _City = value;
                OnPropertyChanged("City");
            }
        }

        [XmlElement("postcode")]
        public string PostalCode
        {
            get { return _PostalCode; }
            set { _PostalCode = value;
                OnPropertyChanged("PostalCode");
            }
        }

        #endregion // Properties

        #region Constructors

        public TownSearch() { }

        #endregion // Constructors

    } // End of class
} // End of namespace

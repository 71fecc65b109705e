using System;
using System.Xml.Serialization;

namespace PELVAVIO.WebServices.ExpressConnectTownLookup.Models.Response
{
    /// <summary>
    /// One matching town with the postcode range it covers. The range bounds are kept as strings,
    /// so postcodes with letters or leading zeros are left as they came.
    /// </summary>
    [Serializable]
    public class SearchResultItem : WebServices.Models.BaseModel
    {
        #region Member Variables

        private int _SearchItem;
        private string _PostalCodeRangeEnd;
        private string _PostalCodeRangeStart;
        private string _City;

        #endregion // Member Variables

        #region Properties

        /// <summary>
        /// The search item number
        /// </summary>
        [XmlElement("searchItem")]
        public int SearchItem
        {
            get { return _SearchItem; }
            set { _SearchItem = value;
                OnPropertyChanged("SearchItem");
 }
        }

        /// <summary>
        /// The postal code range within searchItem, end boundary.
        /// </summary>
        [XmlElement("searchPCEndRange")]
        public string PostalCodeRangeEnd
        {
            get { return _PostalCodeRangeEnd; }
            set
            {
                _PostalCodeRangeEnd = value;
                OnPropertyChanged("PostalCodeRangeEnd");
            }
        }

        /// <summary>
        /// The postal code range within searchItem, start boundary.
        /// </summary>
        [XmlElement("searchPCStartRange")]
        public string PostalCodeRangeStart
        {
            get { return _PostalCodeRangeStart; }
            set { _PostalCodeRangeStart = value;
                OnPropertyChanged("PostalCodeRangeStart");
            }
        }

        /// <summary>
        /// The name of the matching city or town in searchItem.
        /// </summary>
        [XmlElement("searchTown")]
        public string City
        {
            get { return _City; }
            set { _City = value;
                OnPropertyChanged("City");
            }
        }

        #endregion // Properties

        #region Constructors

        public SearchResultItem() { }

        #endregion // Constructors

    } // End of class
} // End of namespace

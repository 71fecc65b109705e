using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PELVAVIO.WebServices.ExpressConnectTownLookup.Models.Response
{
    /// <summary>
    /// Root element "searchResults". Each "searchResult" child becomes one item; the list is null,
    /// not empty, when there are none.
    /// </summary>
    [Serializable]
    [XmlRoot("searchResults")]
    public class TownSearchResults : WebServices.Models.BaseModel
    {
        #region Member Variables

        List<SearchResultItem> _SearchItems;

        #endregion // Member Variables

        #region Properties

        /// <summary>
        /// Specifies each matching city or town. There can
        /// be up to ten searchResult elements
        /// </summary>
        [XmlElement("searchResult")]
        public List<SearchResultItem> SearchItems
        {
            get { return _SearchItems; }
            set { _SearchItems = value;
                OnPropertyChanged("SearchItems");
            }
        }

        #endregion // Properties

        #region Constructors

        public TownSearchResults() { }

        #endregion // Constructors

    } // End of class
} // End of namespace

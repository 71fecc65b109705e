/*
 * Root of the town lookup request: GetTownLookupUnitTest serializes it with SerializeObject and
 * posts the XML as the request body, and GetTownLookup logs that same XML. The XmlRoot name
 * becomes the document element, and the nested TownSearch is written as a townsearch element.
 */
using System;
using System.Xml.Serialization;

namespace PELVAVIO.WebServices.ExpressConnectTownLookup.Models.Request
{
    [Serializable]
    [XmlRoot("townSearchRequest")]
    public class TownSearchRequest : WebServices.Models.BaseModel
    {
        #region Memeber Variables

        private string _AppID;
        private string _AppVersion;
        private TownSearch _TownSearch;

        #endregion // Member Variables

        #region Constructors

        public TownSearchRequest() { }

        #endregion // Constructors

        #region Properties

        [XmlElement("appID")]
        public string AppID
        {
            get { return _AppID; }
            set { _AppID = value;
                OnPropertyChanged("AppID");
            }
        }

        [XmlElement("appVersion")]
        public string AppVersion
        {
            get { return _AppVersion; }
            set { _AppVersion = value;
                OnPropertyChanged("AppVersion");
            }
        }

        /// <summary>
        /// If TownSearch is null, the XmlSerializer leaves out the townsearch element entirely.
        /// </summary>
        [XmlElement("townsearch")]
        public TownSearch TownSearch
        {
            get { return _TownSearch; }
            set { _TownSearch = value;
                OnPropertyChanged("TownSearch");
            }
        }

        #endregion // Properties

    } // End of class
} // End of namespace

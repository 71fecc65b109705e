/*
 * Combines the two possible outcomes of a town lookup: GetTownLookupUnitTest sets
 * TownSearchResults on success or ErrorResponse on failure, never both.
 */
using System;
using System.Xml.Serialization;

namespace PELVAVIO.WebServices.ExpressConnectTownLookup.Models.Response
{
    [Serializable]
    public class Response : WebServices.Models.BaseModel
    {
        #region Member Variables

        /// <summary>
        /// Both stay null when the request or credentials are missing, or when GetTownLookup
        /// catches an exception; GetTownLookup checks ErrorResponse first and otherwise logs
        /// TownSearchResults.
        /// </summary>
        private TownSearchResults _TownSearchResults;
        private ErrorResponse _ErrorResponse;

        #endregion // Memeber Variables

        #region Properties

        public TownSearchResults TownSearchResults
        {
            get { return _TownSearchResults; }
            set { _TownSearchResults = value;
                OnPropertyChanged("TownSearchResults");
            }
        }

        public ErrorResponse ErrorResponse
        {
            get { return _ErrorResponse; }
            set { _ErrorResponse = value;
                OnPropertyChanged("ErrorResponse");
            }
        }

        #endregion // Properties

        #region Constructors

        public Response() { }

        #endregion // Constructors

    } // End of class
} // End of namespace

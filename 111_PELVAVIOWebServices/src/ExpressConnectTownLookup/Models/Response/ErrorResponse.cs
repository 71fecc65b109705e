using System;
using System.Xml.Serialization;

namespace PELVAVIO.WebServices.ExpressConnectTownLookup.Models.Response
{
    /// <summary>
    /// Root element "document" holding an "errors" child, the XML error reply from the town lookup.
    /// </summary>
    [Serializable]
    [XmlRoot("document")]
    public class ErrorResponse : WebServices.Models.BaseModel
    {
        #region Member Variables

        private Errors _Errors;

        #endregion // Member Variables

        #region Properties

        /// <summary>
        /// Used to store the collection of the errors object
        /// </summary>
        [XmlElement("errors")]
        public Errors Errors
        {
            get { return _Errors; }
            set
            {
                _Errors = value;
                OnPropertyChanged("Errors");
            }
        }

        #endregion // Properties

        #region Constructors

        public ErrorResponse() { }

        #endregion // Constructors



    } // End of class ErrorResponse
} // End of namespace PELVAVIO.WebServices.ExpressConnectTownLookup.Models.Response

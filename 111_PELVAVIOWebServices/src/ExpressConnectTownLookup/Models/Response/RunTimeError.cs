/*
 * Holds the reason and source text of a service error, read from the errorReason and errorSrcText
 * elements; ParseError derives from it, so both error kinds under Errors carry these two fields.
 */
using System;
using System.Xml.Serialization;

namespace PELVAVIO.WebServices.ExpressConnectTownLookup.Models.Response
{
    [Serializable]
    public class RunTimeError : WebServices.Models.BaseModel
    {
        #region Member Variables

        /// <summary>
        /// ErrorReason is the only field BuildErrorResponse sets, and it receives the whole text
        /// reply that began with Error; ErrorSrcText then stays null.
        /// </summary>
        private string _ErrorReason;
        private string _ErrorSrcText;

        #endregion // Member Variables

        #region Properties

        /// <summary>
        /// The error reason
        /// </summary>
        [XmlElement("errorReason")]
        public string ErrorReason
        {
            get { return _ErrorReason; }
            set { _ErrorReason = value;
                OnPropertyChanged("ErrorReason");
            }
        }

        /// <summary>
        /// The error source text
        /// </summary>
        [XmlElement("errorSrcText")]
        public string ErrorSrcText
        {
            get { return _ErrorSrcText; }
            set { _ErrorSrcText = value;
                OnPropertyChanged("ErrorSrcText");
            }
        }

        #endregion // Properties

        #region Constructors

        public RunTimeError() { }

        #endregion // Constructors

    } // End of class
} // End of namespace

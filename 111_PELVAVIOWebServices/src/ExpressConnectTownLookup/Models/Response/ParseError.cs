/*
 * Describes a parse error; it extends RunTimeError, so it carries errorReason and errorSrcText and
 * adds the error's line and position as strings.
 */
using System;
using System.Xml.Serialization;

namespace PELVAVIO.WebServices.ExpressConnectTownLookup.Models.Response
{
    [Serializable]
    public class ParseError : RunTimeError
    {
        #region Member Variables

        /// <summary>
        /// Both fields stay null when BuildErrorResponse creates a ParseError from a plain-text
        /// reply, because it sets only ErrorReason.
        /// </summary>
        private string _ErrorLine;
        /// <summary>
        /// The XML element for this field is errorLinepos; XmlSerializer matches names
        /// case-sensitively, so a reply must use exactly that spelling for it to be read.
        /// </summary>
        private string _ErrorLinePosition;

        #endregion // Member Variables

        #region Properties

        /// <summary>
        /// The error line
        /// </summary>
        [XmlElement("errorLine")]
        public string ErrorLine
        {
            get { return _ErrorLine; }
            set { _ErrorLine = value;
                OnPropertyChanged("ErrorLine");
            }
        }

        /// <summary>
        /// The error line position
        /// </summary>
        [XmlElement("errorLinepos")]
        public string ErrorLinePosition
        {
            get { return _ErrorLinePosition; }
            set { _ErrorLinePosition = value;
                OnPropertyChanged("ErrorLinePosition");
            }
        }

        #endregion // Properties

        #region Constructors

        public ParseError() { }

        #endregion // Constructors

    } // End of class
} // End of namespace

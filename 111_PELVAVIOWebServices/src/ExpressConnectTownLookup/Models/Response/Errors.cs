/*
 * Carries the errors element of a town lookup error document, with one slot for a runtime error
 * and one for a parse error.
 */
using System;
using System.Xml.Serialization;

namespace PELVAVIO.WebServices.ExpressConnectTownLookup.Models.Response
{
    [Serializable]
    public class Errors : WebServices.Models.BaseModel
    {
        #region Member Variables

        /// <summary>
        /// Either field can be null: BuildErrorResponse fills only ParseError, with just
        /// ErrorReason set, when the reply starts with Error, while a deserialized reply fills
        /// whichever element it contains.
        /// </summary>
        private RunTimeError _RunTimeError;
        private ParseError _ParseError;

        #endregion // Member Variables

        #region Properties

        /// <summary>
        /// The runtime error
        /// </summary>
        [XmlElement("runtimeError")]
        public RunTimeError RunTimeError
        {
            get { return _RunTimeError; }
            set { _RunTimeError = value;
                OnPropertyChanged("RunTimeError");
            }
        }

        /// <summary>
        /// The Parse error
        /// </summary>
        [XmlElement("parseError")]
        public ParseError ParseError
        {
            get { return _ParseError; }
            set { _ParseError = value;
                OnPropertyChanged("ParseError");
            }
        }

        #endregion // Properties

        #region Constructors

        public Errors() { }

        #endregion // Constructors

    } // End of class
} // End of namespace

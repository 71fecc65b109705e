/*
 * Carries one coded message from the rating service: a numeric code, description text, HTTP status
 * and severity. All are plain properties without change notifications.
 */
using System.ComponentModel;

namespace PriraVik.Rating.BusinessObjects.Models
{
    /// <summary>
    /// Class to store Freight API Error Code
    /// </summary>
    public class Message : BaseModel
    {
        private int _Code;
        private string _Descripton;
        /// <summary>
        /// The HTTP status is held as a string, not a number.
        /// </summary>
        private string _HTTPStatus;
        private string _Severity;

        /// <summary>
        /// Writes the fields directly. Code starts at -1, so a Message that is never given a code
        /// counts as non-zero in LORLEBEXRateReply.Message and is listed with its severity.
        /// </summary>
        public Message()
        {
            _Code = -1;
            _Descripton = string.Empty;
            _HTTPStatus = string.Empty;
            _Severity = string.Empty;
        }

        /// <summary>
        /// Error Code
        /// </summary>
        [Description("Code")]
        public int Code
        {
            get { return this._Code; }
            set { this._Code = value; }
        }

        /// <summary>
        /// Description
        /// </summary>
        [Description("Description")]
        public string Descripton
        {
            get { return this._Descripton; }
            set { this._Descripton = value; }
        }

        /// <summary>
        /// HTTP Status
        /// </summary>
        [Description("HTTP Status")]
        public string HTTPStatus
        {
            get { return this._HTTPStatus; }
            set { this._HTTPStatus = value; }
        }

        /// <summary>
        /// Severity of the Error
        /// </summary>
        [Description("Severity")]
        public string Severity
        {
            get { return this._Severity; }
            set { this._Severity = value; }
        }
    }
}

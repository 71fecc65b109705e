/*
 * Response-side collection timing, read from callCutOffDateAndTime, icaStartDateAndTime and
 * icaEndDateAndTime elements into the booking cut-off and the collection start and end properties.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects.Rate.Response
{
    [Serializable]
    public class TransitTime : BaseModel
    {
        #region Declarations
        
        /// <summary>
        /// All three are strings, so the text is kept exactly as received; nothing here parses it
        /// into a date or checks that start comes before end.
        /// </summary>
        private string _BookingCutOffDate;
        private string _CollectionStartDate;
        private string _CollectionEndDate;
        
        #endregion

        #region Constructors

        public TransitTime() { }

        #endregion

        #region Properties

        /// <summary>
        /// The attributes are fully qualified because this file imports only System.
        /// </summary>
        [System.Xml.Serialization.XmlElement("callCutOffDateAndTime")]
        public string BookingCutOffDate
        {
            get { return this._BookingCutOffDate; }
            set { this._BookingCutOffDate = value; OnPropertyChanged("BookingCutOffDate"); }
        }

        [System.Xml.Serialization.XmlElement("icaStartDateAndTime")]
        public string CollectionStartDate
        {
            get { return this._CollectionStartDate; }
            set { this._CollectionStartDate = value; OnPropertyChanged("CollectionStartDate"); }
        }

        [System.Xml.Serialization.XmlElement("icaEndDateAndTime")]
        public string CollectionEndDate
        {
            get { return this._CollectionEndDate; }
            set { this._CollectionEndDate = value; OnPropertyChanged("CollectionEndDate"); }
        }

        #endregion
    }
}

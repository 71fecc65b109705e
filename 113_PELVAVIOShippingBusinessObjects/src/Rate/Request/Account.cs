/*
 * Serializable account reference for a rate request, written as accountNumber and accountCountry
 * elements.
 */
using System;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.Rate.Request
{
    [Serializable]
    public class Account : BaseModel
    {
        #region Declarations
        
        private string _Number;
        private string _Country;

        #endregion

        #region Constructors

        /// <summary>
        /// The constructor sets nothing, so both values stay null until assigned, and XmlSerializer
        /// leaves a null element out of the output.
        /// </summary>
        public Account() { }

        #endregion

        #region Properties

        [XmlElement("accountNumber")]
        public string Number
        {
            get { return this._Number; }
            set { this._Number = value; OnPropertyChanged("Number"); }
        }

        [XmlElement("accountCountry")]
        public string Country
        {
            get { return this._Country; }
            set { this._Country = value; OnPropertyChanged("Country"); }
        }

        #endregion
    }
}

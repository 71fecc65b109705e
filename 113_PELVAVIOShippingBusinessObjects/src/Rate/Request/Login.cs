/*
 * Credentials sent at the top of a price request under LOGIN, serialized as COMPANY and PASSWORD
 * elements.
 */
using System;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.Rate.Request
{
    [Serializable]
    public class Login : BaseModel
    {
        #region Declarations

        private string _Company;
        private string _Password;

        #endregion

        #region Constructors

        public Login() { }

        #endregion

        #region Properties

        /// <summary>
        /// The upper-case element names are written exactly as given, and XmlSerializer matches
        /// element names case-sensitively when reading.
        /// </summary>
        [XmlElement("COMPANY")]
        public string Company
        {
            get { return this._Company; }
            set { this._Company=value; OnPropertyChanged("Company"); }
        }

        [XmlElement("PASSWORD")]
        public string Password
        {
            get { return this._Password; }
            set { this._Password = value; OnPropertyChanged("Password"); }
        }

        #endregion
    }
}

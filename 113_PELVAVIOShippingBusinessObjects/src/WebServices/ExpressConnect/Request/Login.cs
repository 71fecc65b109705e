/*
 * Builds the LOGIN element of an ESHIPPER request from four strings: company, password,
 * application ID and application version. Each setter stores its field, then calls
 * OnPropertyChanged with the property name.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Request
{
    [Serializable]
    public class Login : BaseModel
    {
        private String _Company;

        private String _Password;

        private String _AppID;

        private String _AppVersion;

        /// <summary>
        /// All four fields start null; any still null at serialization time is dropped from LOGIN.
        /// </summary>
        public Login()
        {
         
        }

        [XmlElement("COMPANY")]
        public String Company
        {
            [DebuggerStepThrough]
            get
            {
                return this._Company;
            }
            set
            {
                this._Company = value;
                OnPropertyChanged("Company");
            }
        }

        /// <summary>
        /// The password is stored as given and written verbatim as PASSWORD element text, with XML
        /// special characters escaped.
        /// </summary>
        [XmlElement("PASSWORD")]
        public String Password
        {
            [DebuggerStepThrough]
            get
            {
                return this._Password;
            }
            set
            {
                this._Password = value;
                OnPropertyChanged("Password");
            }
        }

        [XmlElement("APPID")]
        public String AppID
        {
            [DebuggerStepThrough]
            get
            {
                return this._AppID;
            }
            set
            {
                this._AppID = value;
                OnPropertyChanged("AppID");
            }
        }

        /// <summary>
        /// AppVersion is a string rather than a Version, so any text is accepted and sent as is.
        /// </summary>
        [XmlElement("APPVERSION")]
        public String AppVersion
        {
            [DebuggerStepThrough]
            get
            {
                return this._AppVersion;
            }
            set
            {
                this._AppVersion = value;
                OnPropertyChanged("AppVersion");
            }
        }
    }
}

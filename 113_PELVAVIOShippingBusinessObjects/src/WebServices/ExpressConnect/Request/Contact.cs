/*
 * Holds a party's company, address, account and contact details as XML elements, all typed as
 * strings so nothing is parsed, checked or converted. The same shape serves Details.Receiver,
 * Details.Delivery and Collection.CollectionAddress, and Sender derives from it, so a member added
 * here appears in all four places. Each setter stores its field and then calls OnPropertyChanged
 * with the property name; any property left null is omitted from the XML.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Request
{
    /// <summary>
    /// Not sealed: Sender derives from it, and any subclass inherits every element defined here.
    /// </summary>
    [Serializable]
    public class Contact : BaseModel
    {
        private String _CompanyName;

        /// <summary>
        /// The address lines are separate fields; lines left null produce no STREETADDRESS element,
        /// so a one-line address sends only STREETADDRESS1.
        /// </summary>
        private String _StreetAddress1;

        private String _StreetAddress2;

        private String _StreetAddress3;

        private String _City;

        private String _Province;

        private String _Postcode;

        /// <summary>
        /// Country and CountryCode are independent strings; setting one neither fills in nor checks
        /// the other.
        /// </summary>
        private String _Country;

        private String _CountryCode;

        /// <summary>
        /// Account and VAT are carried as text, so leading zeros or letters survive unchanged.
        /// </summary>
        private String _Account;

        private String _VAT;

        private String _ContactName;

        /// <summary>
        /// Dial code and telephone are kept apart and written as two elements; nothing here joins
        /// or validates them.
        /// </summary>
        private String _ContactDialCode;

        private String _ContactTelephone;

        private String _ContactEmail;

        /// <summary>
        /// Fields start null, so a freshly built Contact serializes as an empty element until
        /// properties are set.
        /// </summary>
        public Contact()
        {

        }

        /// <summary>
        /// Renaming a property leaves the XML unchanged; only the XmlElement string decides the
        /// element name, both when writing and when reading back.
        /// </summary>
        [XmlElement("COMPANYNAME")]
        public String CompanyName
        {
            [DebuggerStepThrough]
            get
            {
                return this._CompanyName;
            }
            set
            {
                // Assigning before OnPropertyChanged lets a handler read the new CompanyName; the
                // call is made even if the value did not change, so handlers see every assignment.
                this._CompanyName = value;
                OnPropertyChanged("CompanyName");
            }
        }

        [XmlElement("STREETADDRESS1")]
        public String StreetAddress1
        {
            [DebuggerStepThrough]
            get
            {
                return this._StreetAddress1;
            }
            set
            {
                this._StreetAddress1 = value;
                OnPropertyChanged("StreetAddress1");
            }
        }

        [XmlElement("STREETADDRESS2")]
        public String StreetAddress2
        {
            [DebuggerStepThrough]
            get
            {
                return this._StreetAddress2;
            }
            set
            {
                this._StreetAddress2 = value;
                OnPropertyChanged("StreetAddress2");
            }
        }

        [XmlElement("STREETADDRESS3")]
        public String StreetAddress3
        {
            [DebuggerStepThrough]
            get
            {
                return this._StreetAddress3;
            }
            set
            {
                this._StreetAddress3 = value;
                OnPropertyChanged("StreetAddress3");
            }
        }

        [XmlElement("CITY")]
        public String City
        {
            [DebuggerStepThrough]
            get
            {
                return this._City;
            }
            set
            {
                this._City = value;
                OnPropertyChanged("City");
            }
        }

        /// <summary>
        /// Province and Postcode are free text, so regional formats pass through as given.
        /// </summary>
        [XmlElement("PROVINCE")]
        public String Province
        {
            [DebuggerStepThrough]
            get
            {
                return this._Province;
            }
            set
            {
                this._Province = value;
                OnPropertyChanged("Province");
            }
        }

        [XmlElement("POSTCODE")]
        public String Postcode
        {
            [DebuggerStepThrough]
            get
            {
                return this._Postcode;
            }
            set
            {
                this._Postcode = value;
                OnPropertyChanged("Postcode");
            }
        }

        [XmlElement("COUNTRY")]
        public String Country
        {
            [DebuggerStepThrough]
            get
            {
                return this._Country;
            }
            set
            {
                this._Country = value;
                OnPropertyChanged("Country");
            }
        }

        [XmlElement("COUNTRYCODE")]
        public String CountryCode
        {
            [DebuggerStepThrough]
            get
            {
                return this._CountryCode;
            }
            set
            {
                this._CountryCode = value;
                OnPropertyChanged("CountryCode");
            }
        }

        [XmlElement("ACCOUNT")]
        public String Account
        {
            [DebuggerStepThrough]
            get
            {
                return this._Account;
            }
            set
            {
                this._Account = value;
                OnPropertyChanged("Account");
            }
        }

        [XmlElement("VAT")]
        public String VAT
        {
            [DebuggerStepThrough]
            get
            {
                return this._VAT;
            }
            set
            {
                this._VAT = value;
                OnPropertyChanged("VAT");
            }
        }

        [XmlElement("CONTACTNAME")]
        public String ContactName
        {
            [DebuggerStepThrough]
            get
            {
                return this._ContactName;
            }
            set
            {
                this._ContactName = value;
                OnPropertyChanged("ContactName");
            }
        }

        [XmlElement("CONTACTDIALCODE")]
        public String ContactDialCode
        {
            [DebuggerStepThrough]
            get
            {
                return this._ContactDialCode;
            }
            set
            {
                this._ContactDialCode = value;
                OnPropertyChanged("ContactDialCode");
            }
        }

        [XmlElement("CONTACTTELEPHONE")]
        public String ContactTelephone
        {
            [DebuggerStepThrough]
            get
            {
                return this._ContactTelephone;
            }
            set
            {
                this._ContactTelephone = value;
                OnPropertyChanged("ContactTelephone");
            }
        }

        /// <summary>
        /// No format check on the e-mail; whatever string is assigned is written as CONTACTEMAIL
        /// text, with XmlSerializer escaping characters such as &amp; and &lt;.
        /// </summary>
        [XmlElement("CONTACTEMAIL")]
        public String ContactEmail
        {
            [DebuggerStepThrough]
            get
            {
                return this._ContactEmail;
            }
            set
            {
                this._ContactEmail = value;
                OnPropertyChanged("ContactEmail");
            }
        }
    }
}

/*
 * Holds one address block of an XML tracking response, read and written with XmlSerializer. The
 * addressParty value travels as an XML attribute on the address element, while every other value
 * is a child element, and Country is a nested object with its own mapping. Each setter stores the
 * new value in its backing field before calling the base class's OnPropertyChanged with the
 * property's name, so a listener reading the property sees the new value.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace PriraVik.BusinessObjects.Tracking.PELVAVIO.Response
{
    /// <summary>
    /// Serializable only affects runtime serializers; XmlSerializer works from the public
    /// read-write properties and the Xml attributes on them.
    /// </summary>
    [Serializable]
    public class Address : BaseModel
    {
        /// <summary>
        /// Backing fields start as null, and XmlSerializer leaves out any attribute or element
        /// whose value is null when writing.
        /// </summary>
        private string _AddressParty;

        private string _Name;

        private string _AddressLine;

        private string _City;

        private string _Province;

        private string _PostCode;

        private Country _Country;

        private string _PhoneNumber;

        private string _ContactName;

        private string _ContactPhoneNumber;

        private string _AccountNumber;

        private string _VATNumber;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create instances while reading
        /// XML.
        /// </summary>
        public Address()
        {
        }

        /// <summary>
        /// Mapped as an attribute, so it is read from and written on the address element itself
        /// rather than as a child.
        /// </summary>
        [XmlAttribute("addressParty")]
        public string AddressParty
        {
            // The debugger steps over these getters; the setters have no such mark, so stepping
            // enters them.
            [DebuggerStepThrough]
            get
            {
                return this._AddressParty;
            }
            set
            {
                this._AddressParty = value;
                // The name string must match the property name exactly; renaming the property
                // without changing this string sends the old name.
                OnPropertyChanged("AddressParty");

            }
        }

        [XmlElement("Name")]
        public string Name
        {
            [DebuggerStepThrough]
            get
            {
                return this._Name;
            }
            set
            {
                this._Name = value;
                OnPropertyChanged("Name");

            }
        }

        [XmlElement("AddressLine")]
        public string AddressLine
        {
            [DebuggerStepThrough]
            get
            {
                return this._AddressLine;
            }
            set
            {
                this._AddressLine = value;
                OnPropertyChanged("AddressLine");

            }
        }

        [XmlElement("City")]
        public string City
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

        [XmlElement("Province")]
        public string Province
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

        /// <summary>
        /// The element name differs in case from the property, and XML names are case-sensitive, so
        /// only an element spelled exactly "Postcode" fills this property.
        /// </summary>
        [XmlElement("Postcode")]
        public string PostCode
        {
            [DebuggerStepThrough]
            get
            {
                return this._PostCode;
            }
            set
            {
                this._PostCode = value;
                // The notification uses the property spelling "PostCode", not the XML element
                // name.
                OnPropertyChanged("PostCode");

            }
        }

        /// <summary>
        /// A nested object: its own mapping decides the inner XML, and a null value leaves out the
        /// whole element.
        /// </summary>
        [XmlElement("Country")]
        public Country Country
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

        [XmlElement("PhoneNumber")]
        public string PhoneNumber
        {
            [DebuggerStepThrough]
            get
            {
                return this._PhoneNumber;
            }
            set
            {
                this._PhoneNumber = value;
                OnPropertyChanged("PhoneNumber");

            }
        }

        [XmlElement("ContactName")]
        public string ContactName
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

        [XmlElement("ContactPhoneNumber")]
        public string ContactPhoneNumber
        {
            [DebuggerStepThrough]
            get
            {
                return this._ContactPhoneNumber;
            }
            set
            {
                this._ContactPhoneNumber = value;
                OnPropertyChanged("ContactPhoneNumber");

            }
        }

        [XmlElement("AccountNumber")]
        public string AccountNumber
        {
            [DebuggerStepThrough]
            get
            {
                return this._AccountNumber;
            }
            set
            {
                this._AccountNumber = value;
                OnPropertyChanged("AccountNumber");

            }
        }

        [XmlElement("VATNumber")]
        public string VATNumber
        {
            [DebuggerStepThrough]
            get
            {
                return this._VATNumber;
            }
            set
            {
                this._VATNumber = value;
                // There is no check for an unchanged value, so this call is made on every
                // assignment, including assigning the same value again.
                OnPropertyChanged("VATNumber");

            }
        }
    }
}

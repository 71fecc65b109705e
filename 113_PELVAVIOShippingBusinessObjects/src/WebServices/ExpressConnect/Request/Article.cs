/*
 * Describes one article as XML elements ITEMS, DESCRIPTION, WEIGHT, INVOICEVALUE, INVOICEDESC, HTS
 * and COUNTRY, and is the item type of Package.Articles. It has the same members as ArticleBase
 * plus Weight and Country, but does not inherit from it, so a change to one type does not carry
 * over to the other. Each setter stores its field and then calls OnPropertyChanged with the
 * property name.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Request
{
    [Serializable]
    public class Article : BaseModel
    {
        /// <summary>
        /// Value-type fields start at 0 and have no null state, so XmlSerializer always writes
        /// them: an unset Items goes out as an ITEMS element holding 0.
        /// </summary>
        private Int32 _Items;

        private String _Description;

        /// <summary>
        /// Decimals are written in invariant form, so 2.5 is sent as 2.5 whatever the thread's
        /// culture.
        /// </summary>
        private Decimal _Weight;

        private Decimal _InvoiceValue;

        private String _InvoiceDescription;

        private String _HTS;

        private String _Country;

        public Article()
        {
            
        }

        [XmlElement("ITEMS")]
        public Int32 Items
        {
            [DebuggerStepThrough]
            get
            {
                return this._Items;
            }
            set
            {
                this._Items = value;
                OnPropertyChanged("Items");
            }
        }

        [XmlElement("DESCRIPTION")]
        public String Description
        {
            [DebuggerStepThrough]
            get
            {
                return this._Description;
            }
            set
            {
                this._Description = value;
                OnPropertyChanged("Description");
            }
        }

        [XmlElement("WEIGHT")]
        public Decimal Weight
        {
            [DebuggerStepThrough]
            get
            {
                return this._Weight;
            }
            set
            {
                this._Weight = value;
                OnPropertyChanged("Weight");
            }
        }

        [XmlElement("INVOICEVALUE")]
        public Decimal InvoiceValue
        {
            [DebuggerStepThrough]
            get
            {
                return this._InvoiceValue;
            }
            set
            {
                this._InvoiceValue = value;
                OnPropertyChanged("InvoiceValue");
            }
        }

        [XmlElement("INVOICEDESC")]
        public String InvoiceDescription
        {
            [DebuggerStepThrough]
            get
            {
                return this._InvoiceDescription;
            }
            set
            {
                this._InvoiceDescription = value;
                OnPropertyChanged("InvoiceDescription");
            }
        }

        /// <summary>
        /// String properties left null, such as an unset HTS, are left out of the XML, unlike the
        /// numeric ones.
        /// </summary>
        [XmlElement("HTS")]
        public String HTS
        {
            [DebuggerStepThrough]
            get
            {
                return this._HTS;
            }
            set
            {
                this._HTS = value;
                OnPropertyChanged("HTS");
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
    }
}

/*
 * Holds the article fields ITEMS, DESCRIPTION, INVOICEVALUE, INVOICEDESC and HTS as XML elements,
 * matching Article without WEIGHT and COUNTRY. Each setter stores its field, then calls
 * OnPropertyChanged with the property name.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Request
{
    [Serializable]
    public class ArticleBase : BaseModel
    {
        private Int32 _Items;

        private String _Description;

        /// <summary>
        /// InvoiceValue is a Decimal with no null state, so an article with no declared value still
        /// sends INVOICEVALUE holding 0.
        /// </summary>
        private Decimal _InvoiceValue;

        private String _InvoiceDescription;

        private String _HTS;

        public ArticleBase()
        {
            
        }

        /// <summary>
        /// Element names equal Article's, so XML written by either type carries the same names for
        /// the shared fields.
        /// </summary>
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

        /// <summary>
        /// The XML name comes from the attribute, not the property: renaming InvoiceDescription
        /// leaves INVOICEDESC unchanged, while editing the attribute string changes what is sent
        /// and what is read back.
        /// </summary>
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
    }
}

/*
 * Carries the body of one consignment: receiver and delivery Contacts, references, totals, money
 * values, service and options, hazard fields and the list of packages, each mapped to a fixed XML
 * element. Every total and amount is a string, so callers must format numbers themselves, whereas
 * Package holds its measurements as Double. Lists become repeated sibling elements rather than
 * wrapped ones. Each setter stores its field and then calls OnPropertyChanged with the property
 * name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Request
{
    [Serializable]
    public class Details : BaseModel
    {
        /// <summary>
        /// Receiver and Delivery are separate Contacts; a null Delivery simply leaves the DELIVERY
        /// element out, and nothing here copies Receiver into it.
        /// </summary>
        private Contact _Receiver;

        private Contact _Delivery;

        private String _ConNumber;

        private String _CustomerRef;

        private String _ConType;

        private String _PaymentIndicator;

        /// <summary>
        /// Items is a string here but maps to ITEMS just like Package.TotalNumberOfPackages; only
        /// the nesting differs, so the same name appears under DETAILS and under each PACKAGE.
        /// </summary>
        private String _Items;

        /// <summary>
        /// The kilogram and cubic-meter units live only in the property names; the element names
        /// TOTALWEIGHT and TOTALVOLUME carry no unit, and the string is sent as given.
        /// </summary>
        private String _TotalWeightInKg;

        /// <summary>
        /// Because the value is text, its number format is whatever the caller produced: 0.125
        /// formatted under a culture with a comma separator arrives as 0,125.
        /// </summary>
        private String _TotalVolumeInCubicMeters;

        private String _Currency;

        /// <summary>
        /// GoodsValue and Currency travel as two separate strings; pairing them is up to the
        /// caller, as with InsuranceValue and InsuranceCurrency.
        /// </summary>
        private String _GoodsValue;

        private String _InsuranceValue;

        private String _InsuranceCurrency;

        private String _Division;

        private String _Service;

        /// <summary>
        /// Options is written as one OPTION element per entry with no wrapper; two entries give two
        /// sibling OPTION elements, and a null or empty list gives none.
        /// </summary>
        private List<String> _Options;

        private String _Description;

        private String _DeliveryInstructions;

        /// <summary>
        /// Hazardous, UNNumber and PackingGroup are independent strings; this class does not
        /// require the others when Hazardous is set.
        /// </summary>
        private String _Hazardous;

        private String _UNNumber;

        private String _PackingGroup;

        /// <summary>
        /// Each Package becomes a PACKAGE element directly under DETAILS.
        /// </summary>
        private List<Package> _Packages;

        /// <summary>
        /// The empty constructor leaves both lists null, so code that calls Options.Add or
        /// Packages.Add must first assign a list.
        /// </summary>
        public Details()
        {
            
        }

        [XmlElement("RECEIVER")]
        public Contact Receiver
        {
            [DebuggerStepThrough]
            get
            {
                return this._Receiver;
            }
            set
            {
                this._Receiver = value;
                OnPropertyChanged("Receiver");
            }
        }

        [XmlElement("DELIVERY")]
        public Contact Delivery
        {
            [DebuggerStepThrough]
            get
            {
                return this._Delivery;
            }
            set
            {
                this._Delivery = value;
                OnPropertyChanged("Delivery");
            }
        }

        /// <summary>
        /// ConNumber and CustomerRef are optional as far as this class goes: null leaves CONNUMBER
        /// or CUSTOMERREF out.
        /// </summary>
        [XmlElement("CONNUMBER")]
        public String ConNumber
        {
            [DebuggerStepThrough]
            get
            {
                return this._ConNumber;
            }
            set
            {
                this._ConNumber = value;
                OnPropertyChanged("ConNumber");
            }
        }

        [XmlElement("CUSTOMERREF")]
        public String CustomerRef
        {
            [DebuggerStepThrough]
            get
            {
                return this._CustomerRef;
            }
            set
            {
                this._CustomerRef = value;
                OnPropertyChanged("CustomerRef");
            }
        }

        [XmlElement("CONTYPE")]
        public String ConType
        {
            [DebuggerStepThrough]
            get
            {
                return this._ConType;
            }
            set
            {
                this._ConType = value;
                OnPropertyChanged("ConType");
            }
        }

        /// <summary>
        /// PaymentIndicator is free text written as PAYMENTIND; no allowed values are enforced
        /// here.
        /// </summary>
        [XmlElement("PAYMENTIND")]
        public String PaymentIndicator
        {
            [DebuggerStepThrough]
            get
            {
                return this._PaymentIndicator;
            }
            set
            {
                this._PaymentIndicator = value;
                OnPropertyChanged("PaymentIndicator");
            }
        }

        [XmlElement("ITEMS")]
        public String Items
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

        [XmlElement("TOTALWEIGHT")]
        public String TotalWeightInKg
        {
            [DebuggerStepThrough]
            get
            {
                return this._TotalWeightInKg;
            }
            set
            {
                this._TotalWeightInKg = value;
                OnPropertyChanged("TotalWeightInKg");
            }
        }

        [XmlElement("TOTALVOLUME")]
        public String TotalVolumeInCubicMeters
        {
            [DebuggerStepThrough]
            get
            {
                return this._TotalVolumeInCubicMeters;
            }
            set
            {
                this._TotalVolumeInCubicMeters = value;
                OnPropertyChanged("TotalVolumeInCubicMeters");
            }
        }

        [XmlElement("CURRENCY")]
        public String Currency
        {
            [DebuggerStepThrough]
            get
            {
                return this._Currency;
            }
            set
            {
                this._Currency = value;
                OnPropertyChanged("Currency");
            }
        }

        [XmlElement("GOODSVALUE")]
        public String GoodsValue
        {
            [DebuggerStepThrough]
            get
            {
                return this._GoodsValue;
            }
            set
            {
                this._GoodsValue = value;
                OnPropertyChanged("GoodsValue");
            }
        }

        [XmlElement("INSURANCEVALUE")]
        public String InsuranceValue
        {
            [DebuggerStepThrough]
            get
            {
                return this._InsuranceValue;
            }
            set
            {
                this._InsuranceValue = value;
                OnPropertyChanged("InsuranceValue");
            }
        }

        [XmlElement("INSURANCECURRENCY")]
        public String InsuranceCurrency
        {
            [DebuggerStepThrough]
            get
            {
                return this._InsuranceCurrency;
            }
            set
            {
                this._InsuranceCurrency = value;
                OnPropertyChanged("InsuranceCurrency");
            }
        }

        [XmlElement("DIVISION")]
        public String Division
        {
            [DebuggerStepThrough]
            get
            {
                return this._Division;
            }
            set
            {
                this._Division = value;
                OnPropertyChanged("Division");
            }
        }

        /// <summary>
        /// Division and Service are plain strings; the code offers no list of allowed values.
        /// </summary>
        [XmlElement("SERVICE")]
        public String Service
        {
            [DebuggerStepThrough]
            get
            {
                return this._Service;
            }
            set
            {
                this._Service = value;
                OnPropertyChanged("Service");
            }
        }

        [XmlElement("OPTION")]
        public List<String> Options
        {
            [DebuggerStepThrough]
            get
            {
                return this._Options;
            }
            set
            {
                this._Options = value;
                OnPropertyChanged("Options");
            }
        }

        /// <summary>
        /// DESCRIPTION also names elements in Package and Article; only nesting tells them apart in
        /// the XML.
        /// </summary>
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

        /// <summary>
        /// Delivery instructions are free text; XmlSerializer escapes markup characters such as
        /// &lt; and &amp; when writing.
        /// </summary>
        [XmlElement("DELIVERYINST")]
        public String DeliveryInstructions
        {
            [DebuggerStepThrough]
            get
            {
                return this._DeliveryInstructions;
            }
            set
            {
                this._DeliveryInstructions = value;
                OnPropertyChanged("DeliveryInstructions");
            }
        }

        [XmlElement("HAZARDOUS")]
        public String Hazardous
        {
            [DebuggerStepThrough]
            get
            {
                return this._Hazardous;
            }
            set
            {
                this._Hazardous = value;
                OnPropertyChanged("Hazardous");
            }
        }

        [XmlElement("UNNUMBER")]
        public String UNNumber
        {
            [DebuggerStepThrough]
            get
            {
                return this._UNNumber;
            }
            set
            {
                this._UNNumber = value;
                OnPropertyChanged("UNNumber");
            }
        }

        [XmlElement("PACKINGGROUP")]
        public String PackingGroup
        {
            [DebuggerStepThrough]
            get
            {
                return this._PackingGroup;
            }
            set
            {
                this._PackingGroup = value;
                OnPropertyChanged("PackingGroup");
            }
        }

        [XmlElement("PACKAGE")]
        public List<Package> Packages
        {
            [DebuggerStepThrough]
            get
            {
                return this._Packages;
            }
            set
            {
                this._Packages = value;
                OnPropertyChanged("Packages");
            }
        }
    }
}

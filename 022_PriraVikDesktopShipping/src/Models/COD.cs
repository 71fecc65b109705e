/*
 * Holds cash-on-delivery settings as a bindable model: the amount, collection and freight-charge
 * options, the ECOD flag, LTL fee payor settings and a remittance address, with each setter
 * raising a property-change notification through the base class. CODValue converts between this
 * flat model and the business-layer COD object. Its getter builds a new business object with a
 * nested remittance address, and its setter copies one back in or resets to defaults when given
 * null. CloneObject fills a new instance through the public setters, and Clone exposes that copy
 * through ICloneable.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Common;
using PriraVik.BusinessObjects.Shipping;
using System;

using PriraVik.BusinessObjects.Shipping;





namespace PriraVik.Desktop.Shipping.Models
{
    public class COD:BaseModel,ICloneable
    {
        #region Backing Fields
        private System.Boolean _IsEnabled;
        /// <summary>
        /// Null means no amount has been entered; the constructor and a null CODValue both leave it
        /// null.
        /// </summary>
        private System.Nullable<System.Decimal> _Amount;
        private PriraVik.BusinessObjects.Shipping.CODCollectionType _CollectionType;
        private PriraVik.BusinessObjects.Shipping.CODAddFreightCharges _FreightChargeType;
        private bool _ECOD;
        private string _Company;
        private string _Contact;
        private string _Address1;
        private string _Address2;
        private string _City;
        private string _State;
        private string _PostalCode;
        private string _Telephone;
        private string _Department;
        private string _Country;
        private PriraVik.BusinessObjects.Shipping.CODFeePayorLTL _LTLCODFeePayor;
        private System.Boolean _LTLCODRemitPayorFlag;
        #endregion

        public string Country
        {
            get { return _Country; }
            set { _Country = value; OnPropertyChanged("Country"); }
        }


        /// <summary>
        /// Returns the same copy as CloneObject, typed as object to satisfy ICloneable.
        /// </summary>
        public object Clone()
        {
            return this.CloneObject();
        }
        public COD CloneObject()
        {

            // The copy is filled through its public setters, so it raises its own change
            // notifications while being built, before anyone can have subscribed to it.
            COD cod = new COD();
            cod.IsEnabled = this.IsEnabled;
            cod.Amount = this.Amount;
            // The value is rendered with ToString and parsed back into the same enum type, which
            // yields the same value. An undefined numeric value still works, because ToString
            // gives its digits and Enum.Parse accepts them.
            cod.CollectionType = (PriraVik.BusinessObjects.Shipping.CODCollectionType)Enum.Parse(typeof(PriraVik.BusinessObjects.Shipping.CODCollectionType),this.CollectionType.ToString());
            cod.FreightChargeType = (PriraVik.BusinessObjects.Shipping.CODAddFreightCharges)Enum.Parse(typeof(PriraVik.BusinessObjects.Shipping.CODAddFreightCharges),this.FreightChargeType.ToString());
            cod.ECOD = this.ECOD;
            cod.Company = this.Company;
            cod.Contact = this.Contact;
            cod.Address1 = this.Address1;
            cod.Address2 = this.Address2;
            cod.City = this.City;
            cod.State = this.State;
            cod.PostalCode = this.PostalCode;
            cod.Country = this.Country;
            cod.Telephone = this.Telephone;
            cod.Department = this.Department;            
            // The LTL fields are assigned directly, which gives the same result as the parse round
            // trip used for the two enums above.
            cod.LTLCODFeePayor = this.LTLCODFeePayor;
            cod.LTLCODRemitPayorFlag = this.LTLCODRemitPayorFlag;
            return cod;
        }
        public string Department
        {
            get { return _Department; }
            set { _Department = value; OnPropertyChanged("Department"); }
        }



        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public COD()
        {            
            // Defaults are set through the properties, so notifications fire during construction.
            // The null branch of the CODValue setter repeats these values and must be kept in step
            // with them.
            IsEnabled = false;
            Amount = null;
            // A literal 0 converts to any enum type, so this compiles whether or not 0 is a named
            // member.
            CollectionType = 0;
            FreightChargeType = 0;
            ECOD = false;
            Company = "";
            Contact = "";
            Address1 = "";
            Address2 = "";
            City = "";
            State = "";
            PostalCode = "";
            // The only non-blank default: Country starts as "US" rather than an empty string.
            Country = "US";
            Telephone = "";
            Department = "";
            LTLCODFeePayor = (PriraVik.BusinessObjects.Shipping.CODFeePayorLTL)0;
            LTLCODRemitPayorFlag = false;
        }

        #endregion Constructor

        #region Properites

        public PriraVik.BusinessObjects.Shipping.COD CODValue
        {
            get
            {
                // Each read builds a new business object. Edits to the returned object do not
                // reach this model; to change the model, assign a changed object back through the
                // setter.
                PriraVik.BusinessObjects.Shipping.COD cod = new PriraVik.BusinessObjects.Shipping.COD();
                ((PriraVik.BusinessObjects.Shipping.SpecialServicesBaseObject)cod).IsEnabled = this.IsEnabled;
                // When Amount is null, the business object's Amount is left at whatever the new
                // instance holds.
                if (this.Amount.HasValue)
                    cod.Amount = this.Amount.Value;
                cod.CollectionType = this.CollectionType;
                cod.CODAddedFreightCharges = this.FreightChargeType ;
                cod.ECOD = ECOD;
                // A new remittance address is attached on every read, so no address is shared
                // between returned objects.
                cod.RemittanceAddress = new PriraVik.BusinessObjects.Shipping.CODRemittanceAddress();
                cod.RemittanceAddress.Company = this.Company;
                // Contact maps to PayorName on the remittance address.
                cod.RemittanceAddress.PayorName = Contact;
                cod.RemittanceAddress.Address1 = this.Address1;
                cod.RemittanceAddress.Address2 = this.Address2;
                cod.RemittanceAddress.City = this.City;
                cod.RemittanceAddress.State = this.State;
                cod.RemittanceAddress.PostalCode = this.PostalCode;
                // The telephone text is not assigned as a string. It is handed to Parse on the
                // address's Phone object, and the setter reads it back with CleanString.
                cod.RemittanceAddress.Phone.Parse(this.Telephone);
                cod.RemittanceAddress.Department = this.Department;
                cod.LTLCODFeePayor =  this.LTLCODFeePayor;
                cod.LTLCODRemitPayorFlag = this.LTLCODRemitPayorFlag;
                cod.RemittanceAddress.CountryCode = this.Country;
                    return cod;
            }
            // The setter copies business-object values into the model one by one, and each
            // assignment raises its own notification.
            set
            {
                // A null value disables COD: it turns COD off with a null amount and blank
                // remittance details, like the constructor.
                if (value == null)
                {
                    this.IsEnabled = false;
                    this.Amount = null;
                    this.CollectionType = (PriraVik.BusinessObjects.Shipping.CODCollectionType)0;
                    this.FreightChargeType = (PriraVik.BusinessObjects.Shipping.CODAddFreightCharges)0;
                    this.ECOD = false;
                    this.Company = "";
                    this.Contact = "";
                    this.Address1 = "";
                    this.Address2 = "";
                    this.City = "";
                    this.State = "";
                    this.PostalCode = "";
                    this.Country = "US";
                    this.Telephone = "";
                    this.Department = "";
                    this.LTLCODFeePayor = (PriraVik.BusinessObjects.Shipping.CODFeePayorLTL)0;
                    this.LTLCODRemitPayorFlag = false;

                }
                else
                {
                    // The cast reads the IsEnabled declared on SpecialServicesBaseObject, matching
                    // the getter's write.
                    this.IsEnabled = ((PriraVik.BusinessObjects.Shipping.SpecialServicesBaseObject)value).IsEnabled;
                    // Amount is always wrapped in a non-null nullable here. If the getter runs
                    // with a null Amount and its result is assigned back, Amount becomes the
                    // business object's stored amount rather than null.
                    this.Amount = new decimal?(value.Amount);
                    this.CollectionType = value.CollectionType;
                    this.FreightChargeType = value.CODAddedFreightCharges;
                    this.ECOD = value.ECOD;
                    // A non-null value must carry a RemittanceAddress, and that address must carry
                    // a Phone, otherwise these reads throw.
                    this.Company = value.RemittanceAddress.Company;
                    this.Contact = value.RemittanceAddress.PayorName;
                    this.Address1 = value.RemittanceAddress.Address1;
                    this.Address2 = value.RemittanceAddress.Address2;
                    this.City = value.RemittanceAddress.City;
                    this.State = value.RemittanceAddress.State;
                    this.PostalCode = value.RemittanceAddress.PostalCode;
                    // CleanString is the counterpart of the Parse call in the getter.
                    this.Telephone = value.RemittanceAddress.Phone.CleanString();
                    this.Department = value.RemittanceAddress.Department;
                    this.LTLCODFeePayor = value.LTLCODFeePayor;
                    this.LTLCODRemitPayorFlag = value.LTLCODRemitPayorFlag;
                    // CountryCode maps back to Country, mirroring the last assignment in the
                    // getter.
                    this.Country = value.RemittanceAddress.CountryCode;
                }
            }
        }


        public string Telephone
        {
            get { return _Telephone; }
            set { _Telephone = value; OnPropertyChanged("Telephone"); }
        }


        public string PostalCode
        {
            get { return _PostalCode; }
            set { _PostalCode = value; OnPropertyChanged("PostalCode"); }
        }
         

        public string State
        {
            get { return _State; }
            set { _State = value; OnPropertyChanged("State"); }
        }


        public string City
        {
            get { return _City; }
            set { _City = value; OnPropertyChanged("City"); }
        }


        public string Address2
        {
            get { return _Address2; }
            set { _Address2 = value; OnPropertyChanged("Address2"); }
        }

         
        public string Address1
        {
            get { return _Address1; }
            set { _Address1 = value; OnPropertyChanged("Address1"); }
        }
         

        public string Contact
        {
            get { return _Contact; }
            set { _Contact = value; OnPropertyChanged("Contact"); }
        }
        
        public string Company
        {
            get { return _Company; }
            set {  _Company = value; OnPropertyChanged("Company"); }
        }
        

        public bool ECOD
        {
            get { return _ECOD; }
            set { _ECOD = value; OnPropertyChanged("ECOD"); }
        }

         
        public PriraVik.BusinessObjects.Shipping.CODAddFreightCharges FreightChargeType
        {
            get { return _FreightChargeType; }
            set { _FreightChargeType = value; OnPropertyChanged("FreightChargeType"); }
        }


        public PriraVik.BusinessObjects.Shipping.CODCollectionType CollectionType
        {
            get { return _CollectionType; }
            set { _CollectionType = value; OnPropertyChanged("CollectionType"); }
        }

         
        public PriraVik.BusinessObjects.Shipping.CODFeePayorLTL LTLCODFeePayor
        {
            get { return _LTLCODFeePayor; }
            set { _LTLCODFeePayor = value; OnPropertyChanged("LTLCODFeePayor"); }
        }


        public System.Boolean LTLCODRemitPayorFlag
        {
            get { return _LTLCODRemitPayorFlag; }
            set { _LTLCODRemitPayorFlag = value; OnPropertyChanged("LTLCODRemitPayorFlag"); }
        }

        
        /// <summary>
        /// Nullable so an empty entry can be told apart from a zero amount; only the CODValue
        /// getter turns it into a plain decimal, and only when it has a value.
        /// </summary>
        public System.Nullable<System.Decimal> Amount
        {
            get { return _Amount; }
            set {  _Amount = value; OnPropertyChanged("Amount"); }
        }


        public System.Boolean IsEnabled
        {
            get { return _IsEnabled; }
            set {  _IsEnabled = value; OnPropertyChanged("IsEnabled"); }
        }
        

        

        #endregion Properties
    }
}

/*
 * Describes a return shipment held as a special service, with its own receiver, service, special
 * services, invoice value, payment settings and text fields, each raising a change notice when
 * set. Currency has no field of its own and is stored inside InvoiceValue, and
 * DeliveryInstructions keeps at most 60 characters. CloneObject copies the whole object through
 * ReflectionCopy.DeepCopy.
 */
namespace PELVAVIO.Shipping.BusinessObjects
{
    using System;
    using System.ComponentModel;
    using PELVAVIO.Shipping.BusinessObjects.Enums;

    /// <summary>
    /// Returns Object
    /// </summary>
    [Serializable]
    public class Returns : BaseSpecialService, ICloneable 
    {
        #region private properties
        private bool _ReturnsOnly;
        private bool _MultipleReturns;
        private int _Copies;
        private Address _Receiver;
        private PELVAVIOServiceType _Service;
        private string _ServiceTypeName;
        private SpecialServices _SpecialServices;
        private string _ConsignmentNumber;
        private PELVAVIOMoney _InvoiceValue;
        private Enums.PaymentTypes _PaymentType;
        private string _SenderAccountNumber;
        private string _Reference;
        private string _DeliveryInstructions;
        #endregion




        #region Constructor

        /// <summary>
        /// Every member except ServiceTypeName gets a non-null starting value; ServiceTypeName
        /// stays null until a caller sets it.
        /// </summary>
        public Returns()
        {
            this.Enabled = false;
            this.Receiver = new Address(Enums.PELVAVIOAddressTypes.Receiver);
            this.Service = new PELVAVIOServiceType();
            this.SpecialServices = new SpecialServices();
            this.ConsignmentNumber = "";
            this.Currency = new PriraVik.BusinessObjects.PELVAVIO.CountryCurrency();
            this.InvoiceValue = new PELVAVIOMoney();
            // Returns default to PaymentTypes.RECIEVER.
            this.PaymentType = Enums.PaymentTypes.RECIEVER;
            this.Reference = "";
            this.DeliveryInstructions = "";
            this.SenderAccountNumber = "";
            // One copy by default, with multiple returns and return-label-only both off.
            this.Copies = 1;
            this.MultipleReturns = false;
            this.ReturnsOnly = false;
        }

        #endregion

        #region Properties

        [Description("Return Label Only")]
        public bool ReturnsOnly
        {
            get
            {
                return _ReturnsOnly;
            }
            set
            {
                _ReturnsOnly = value;
                this.OnPropertyChanged("ReturnsOnly");
            }
        }
        [Description("Unique Consignment Number (Multiple Returns)")]
        public bool MultipleReturns
        {
            get
            {
                return _MultipleReturns;
            }
            set
            {
                _MultipleReturns = value;
                this.OnPropertyChanged("MultipleReturns");
            }
        }

        [Description("Number of Copies")]
        public int Copies
        {
            get
            {
                return _Copies;
            }
            set
            {
                _Copies = value;
                this.OnPropertyChanged("Copies");
            }
        }
        
        [Description("Receiver Address")]
        public Address Receiver
        {
            get
            {
                return _Receiver;
            }
            set
            {
                _Receiver = value;
                this.OnPropertyChanged("Receiver");
            }
        }
        [Description("NOTIMPORTABLE")]
        public  PELVAVIOServiceType Service
        {
            get
            {
                return _Service;
            }
            set
            {
                _Service = value;
                this.OnPropertyChanged("Service");
            }
        }
        /// <summary>
        /// A separate string from Service; setting one never changes the other.
        /// </summary>
        [Description("Service Type")]
        public string ServiceTypeName
        {
            get
            {
                return _ServiceTypeName;
            }
            set
            {
                _ServiceTypeName = value;
                this.OnPropertyChanged("ServiceTypeName");
            }
        }
        [Description("Special Services")]
        public SpecialServices SpecialServices
        {
            get
            {
                return _SpecialServices;
            }
            set
            {
                _SpecialServices = value;
                this.OnPropertyChanged("SpecialServices");
            }
        }
        [Description("NOTIMPORTABLE")]
        public string ConsignmentNumber
        {
            get
            {
                return _ConsignmentNumber;
            }
            set
            {
                _ConsignmentNumber = value;
                this.OnPropertyChanged("ConsignmentNumber");
            }
        }
        [Description("Currency")]
        public PriraVik.BusinessObjects.PELVAVIO.CountryCurrency Currency
        {
            get
            {
                // With no invoice value a fresh CountryCurrency is returned that is not stored
                // anywhere, so changes made to it are lost.
                if (this._InvoiceValue == null) return new PriraVik.BusinessObjects.PELVAVIO.CountryCurrency();
                return this._InvoiceValue.Currency;
            }
            set
            {
                // Creates the invoice value when missing, so setting a currency always leaves
                // InvoiceValue non-null.
                if (this._InvoiceValue == null) this._InvoiceValue = new PELVAVIOMoney();
                this._InvoiceValue.Currency = value;
                // Both names are raised because the currency lives inside InvoiceValue, so
                // listeners to either property see the change.
                this.OnPropertyChanged("InvoiceValue");
                this.OnPropertyChanged("Currency");
            }
        }
        [Description("Invoice Value")]
        public PELVAVIOMoney InvoiceValue
        {
            get
            {
                return _InvoiceValue;
            }
            set
            {
                _InvoiceValue = value;
                this.OnPropertyChanged("InvoiceValue");
            }
        }
         [Description("Payment Type")]
        public PaymentTypes PaymentType
        {
            get
            {
                return _PaymentType;
            }
            set
            {
                _PaymentType = value;
                this.OnPropertyChanged("PaymentType");
            }
        }
         [Description("Payment Account Number")]
        public string SenderAccountNumber
        {
            get
            {
                return _SenderAccountNumber;
            }
            set
            {
                _SenderAccountNumber = value;
                this.OnPropertyChanged("SenderAccountNumber");
            }
        }
         [Description("Reference")]
        public string Reference
        {
            get
            {
                return _Reference;
            }
            set
            {
                _Reference = value;
                this.OnPropertyChanged("Reference");
            }
        }
         [Description("Delivery Instructions")]
        public string DeliveryInstructions
        {
            get
            {
                return _DeliveryInstructions;
            }
            set
            {
                _DeliveryInstructions = value;
                this.OnPropertyChanged("DeliveryInstructions");

                // Values longer than 60 characters keep only their first 60; a 75-character text
                // is stored as its first 60 characters. Null and empty values are stored as given.
                if (!string.IsNullOrEmpty(_DeliveryInstructions) && _DeliveryInstructions.Length > 60)
                {
                    _DeliveryInstructions = _DeliveryInstructions.Substring(0, 60);
                }
            }
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return this.CloneObject();
        }


        public Returns CloneObject()
        {
            // The cast back to Returns expects DeepCopy to return this same type; Clone returns
            // the same copy as object.
            return (Returns)ReflectionCopy.DeepCopy(this);
        }

        #endregion

    }
}

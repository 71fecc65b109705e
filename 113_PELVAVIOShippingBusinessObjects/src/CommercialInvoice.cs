/*
 * Holds commercial-invoice header text, money amounts and a CCI flag. Each property writes its
 * private field and then calls OnPropertyChanged with its own name. InvoiceTotal has no setter:
 * every read rebuilds it from the subtotal and three charges. The constructor goes through the
 * setters to give every text property an empty string and every money property a new
 * PELVAVIOMoney. CloneObject fills a new instance by the same route, taking each money part from
 * that part's CloneObject.
 */
using System;
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects
{
    [Serializable()]
    public class CommercialInvoice : BaseModel, ICloneable
    {
        #region Properties

        /// <summary>
        /// Backing fields for the properties below; the names passed to OnPropertyChanged are plain
        /// strings and must match the property names exactly.
        /// </summary>
        private string _InvoiceTextCode;
        private string _InvoiceNumber;
        private string _PONumber;
        private string _Heading;
        private string _Signed;
        private string _Title;
        private string _IncoTerms;
        private string _ReasonForExport;
        private PELVAVIOMoney _Discount;
        private PELVAVIOMoney _InvoiceSubtotal;
        private PELVAVIOMoney _FreightCharges;
        private PELVAVIOMoney _InsuranceCharges;
        private PELVAVIOMoney _OtherCharges;
        /// <summary>
        /// Overwritten on each read of InvoiceTotal; nothing else assigns it.
        /// </summary>
        private PELVAVIOMoney _InvoiceTotal;
        private bool _CCI;
        #endregion
        #region Properties

        [Description("Invoice Text")]
        public string InvoiceTextCode
        {
            get { return _InvoiceTextCode; }
            set
            {
                _InvoiceTextCode = value;
                OnPropertyChanged("InvoiceTextCode");
            }
        }

        [Description("Invoice number")]
        public string InvoiceNumber
        {
            get { return _InvoiceNumber; }
            set
            {
                _InvoiceNumber = value;
                OnPropertyChanged("InvoiceNumber");
            }
        }

        [Description("Purchase order number")]
        public string PONumber
        {
            get { return _PONumber; }
            set
            {
                _PONumber = value;
                OnPropertyChanged("PONumber");
            }
        }

        [Description("Heading")]
        public string Heading
        {
            get { return _Heading; }
            set
            {
                _Heading = value;
                OnPropertyChanged("Heading");
            }
        }

        [Description("Signed")]
        public string Signed
        {
            get { return _Signed; }
            set
            {
                _Signed = value;
                OnPropertyChanged("Signed");
            }
        }

        [Description("Title")]
        public string Title
        {
            get { return _Title; }
            set
            {
                _Title = value;
                OnPropertyChanged("Title");
            }
        }

        [Description("Inco Terms")]
        public string IncoTerms
        {
            get { return _IncoTerms; }
            set
            {
                _IncoTerms = value;
                OnPropertyChanged("IncoTerms");
            }
        }

        [Description("Reason for export")]
        public string ReasonForExport
        {
            get { return _ReasonForExport; }
            set
            {
                _ReasonForExport = value;
                OnPropertyChanged("ReasonForExport");
            }
        }

        /// <summary>
        /// Discount is stored and cloned but does not enter InvoiceTotal.
        /// </summary>
        [Description("Discount amount")]
        public PELVAVIOMoney Discount
        {
            get { return _Discount; }
            set
            {
                _Discount = value;
                OnPropertyChanged("Discount");
            }
        }

        /// <summary>
        /// Its Currency becomes the currency of InvoiceTotal; the other amounts are added without
        /// any check of their currencies.
        /// </summary>
        [Description("Invoice subtotal")]
        public PELVAVIOMoney InvoiceSubtotal
        {
            get { return _InvoiceSubtotal; }
            set
            {
                _InvoiceSubtotal = value;
                OnPropertyChanged("InvoiceSubtotal");
            }
        }

        [Description("Freight charges")]
        public PELVAVIOMoney FreightCharges
        {
            get { return _FreightCharges; }
            set
            {
                _FreightCharges = value;
                OnPropertyChanged("FreightCharges");
            }
        }

        [Description("Insurance charges")]
        public PELVAVIOMoney InsuranceCharges
        {
            get { return _InsuranceCharges; }
            set
            {
                _InsuranceCharges = value;
                OnPropertyChanged("InsuranceCharges");
            }
        }

        [Description("Other charges")]
        public PELVAVIOMoney OtherCharges
        {
            get { return _OtherCharges; }
            set
            {
                _OtherCharges = value;
                OnPropertyChanged("OtherCharges");
            }

        }

        [Description("Invoice total")]
        public PELVAVIOMoney InvoiceTotal
        {
            // Requires the subtotal and all three charge objects to be non-null, as the
            // constructor leaves them; setting any of them to null makes this getter throw a
            // NullReferenceException.
            get
            {
                _InvoiceTotal = new PELVAVIOMoney() { Currency = this._InvoiceSubtotal.Currency };
                // For example a subtotal of 100, freight 10, insurance 5 and other charges 2 give
                // an amount of 117, whatever the discount is.
                _InvoiceTotal.Amount = (this._InvoiceSubtotal.Amount + this._FreightCharges.Amount + this._InsuranceCharges.Amount + this._OtherCharges.Amount);
                // Returns a new object on each read, so changing its Amount does not alter the
                // invoice.
                return _InvoiceTotal;
            }
        }

        /// <summary>
        /// The only flag on the invoice and the only property without a Description attribute.
        /// </summary>
        public bool CCI
        {
            get { return _CCI; }
            set
            {
                _CCI = value;
                OnPropertyChanged("CCI");
            }
        }


        #endregion
        #region Constructors

        /// <summary>
        /// Because values are set through the properties, each assignment also calls
        /// OnPropertyChanged while the object is being built.
        /// </summary>
        public CommercialInvoice()
        {
            InvoiceTextCode = string.Empty;
            Heading = string.Empty;
            Title = string.Empty;
            Signed = string.Empty;
            IncoTerms = string.Empty;
            ReasonForExport = string.Empty;
            InvoiceNumber = string.Empty;
            PONumber = string.Empty;
            // Each money part gets its own instance, so the parts never share one object at
            // creation.
            Discount = new PELVAVIOMoney();
            InvoiceSubtotal = new PELVAVIOMoney();
            FreightCharges = new PELVAVIOMoney();
            OtherCharges = new PELVAVIOMoney();
            InsuranceCharges = new PELVAVIOMoney();
            CCI = false;
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return this.CloneObject();
        }
        /// <summary>
        /// Builds the copy by hand rather than through ReflectionCopy, replacing any null text with
        /// an empty string and any null money part with a fresh PELVAVIOMoney before cloning it.
        /// </summary>
        public CommercialInvoice CloneObject()
        {
            CommercialInvoice res = new CommercialInvoice();
            res.InvoiceTextCode = InvoiceTextCode ?? string.Empty;
            res.Heading = Heading ?? string.Empty;
            res.Title = Title ?? string.Empty;
            res.Signed = Signed ?? string.Empty;
            res.IncoTerms = IncoTerms ?? string.Empty;
            res.ReasonForExport = ReasonForExport ?? string.Empty;
            res.InvoiceNumber = InvoiceNumber ?? string.Empty;
            res.PONumber = PONumber ?? string.Empty;
            // The copy receives what each part's CloneObject returns; InvoiceTotal is not copied
            // since every read recomputes it.
            res.Discount = (this.Discount ?? new PELVAVIOMoney()).CloneObject();
            res.InvoiceSubtotal = (this.InvoiceSubtotal ?? new PELVAVIOMoney()).CloneObject();
            res.FreightCharges = (this.FreightCharges ?? new PELVAVIOMoney()).CloneObject();
            res.OtherCharges = (this.OtherCharges ?? new PELVAVIOMoney()).CloneObject();
            res.InsuranceCharges = (this.InsuranceCharges ?? new PELVAVIOMoney()).CloneObject();
            res.CCI = this.CCI;
            return res;
        }
        #endregion
    }

}

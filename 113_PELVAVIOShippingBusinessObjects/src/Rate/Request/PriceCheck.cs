/*
 * Describes one shipment to be priced: sender and delivery addresses, collection time, product,
 * customer account, insurance, payment terms, currency, consignment totals and per-piece lines.
 * PriceRequest carries a list of these, each becoming a priceCheck element. The constructor
 * initializes nothing, so every nested object and list is null until set and is left out of the
 * XML while null.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace PELVAVIO.Shipping.BusinessObjects.Rate.Request
{
    [Serializable]
    public class PriceCheck : BaseModel
    {
        #region Declarations

        private string _RateID;
        /// <summary>
        /// Sender and Delivery share the Address type and are told apart only by their element
        /// names, sender and delivery.
        /// </summary>
        private Address _Sender;
        private Address _Delivery;
        private string _CollectionDate;
        private Product _Product;
        private Account _CustomersAccount;
        private InsuranceCoverage _InsuranceCoverage;
        private string _TermsOfPayment;
        private string _Currency;
        private string _PriceBreakDown;
        private ConsignmentTotals _ShipmentTotals;
        private List<PackageDetail> _PackageDetails;
        
        #endregion

        #region Constructors

        public PriceCheck() { }

        #endregion

        #region Properties

        [XmlElement("rateId")]
        public string RateID
        {
            get { return this._RateID; }
            set { this._RateID = value; OnPropertyChanged("RateID"); }
        }

        [XmlElement("sender")]
        public Address Sender
        {
            get { return this._Sender; }
            set { this._Sender = value; OnPropertyChanged("Sender"); }
        }

        [XmlElement("delivery")]
        public Address Delivery
        {
            get { return this._Delivery; }
            set { this._Delivery = value; OnPropertyChanged("Delivery"); }
        }

        /// <summary>
        /// The collection time is a string, so its text is sent unchanged; any date format must
        /// already be applied by the caller.
        /// </summary>
        [XmlElement("collectionDateTime")]
        public string CollectionDate
        {
            get { return this._CollectionDate; }
            set { this._CollectionDate = value; OnPropertyChanged("CollectionDate"); }
        }

        /// <summary>
        /// The product element carries id, division, type and the nested options list.
        /// </summary>
        [XmlElement("product")]
        public Product Product
        {
            get { return this._Product; }
            set { this._Product = value; OnPropertyChanged("Product"); }
        }

        /// <summary>
        /// Written as account, holding accountNumber and accountCountry.
        /// </summary>
        [XmlElement("account")]
        public Account CustomersAccount
        {
            get { return this._CustomersAccount; }
            set { this._CustomersAccount = value; OnPropertyChanged("CustomersAccount"); }
        }

        [XmlElement("insurance")]
        public InsuranceCoverage InsuranceCoverage
        {
            get { return this._InsuranceCoverage; }
            set { this._InsuranceCoverage = value; OnPropertyChanged("InsuranceCoverage"); }
        }

        [XmlElement("termsOfPayment")]
        public string TermsOfPayment
        {
            get { return this._TermsOfPayment; }
            set { this._TermsOfPayment = value; OnPropertyChanged("TermsOfPayment"); }
        }

        [XmlElement("currency")]
        public string Currency
        {
            get { return this._Currency; }
            set { this._Currency = value; OnPropertyChanged("Currency"); }
        }

        [XmlElement("priceBreakDown")]
        public string PriceBreakDown
        {
            get { return this._PriceBreakDown; }
            set { this._PriceBreakDown = value; OnPropertyChanged("PriceBreakDown"); }
        }

        /// <summary>
        /// The property name differs from its XML name: ShipmentTotals is written as
        /// consignmentDetails.
        /// </summary>
        [XmlElement("consignmentDetails")]
        public ConsignmentTotals ShipmentTotals
        {
            get { return this._ShipmentTotals; }
            set { this._ShipmentTotals = value; OnPropertyChanged("ShipmentTotals"); }
        }

        /// <summary>
        /// XmlElement on a list writes each PackageDetail as its own pieceLine element directly
        /// inside priceCheck, with no wrapping element; e.g. two entries give two sibling pieceLine
        /// elements.
        /// </summary>
        [XmlElement("pieceLine")]
        public List<PackageDetail> PackageDetails
        {
            get { return this._PackageDetails; }
            set { this._PackageDetails = value; OnPropertyChanged("PackageDetails"); }
        }

        #endregion
    }
}

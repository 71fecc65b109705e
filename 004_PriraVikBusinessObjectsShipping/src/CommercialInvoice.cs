/*
 * Holds the commercial invoice for a shipment: an enabled flag, terms of sale, three decimal
 * charges with a charge type, the purpose of shipment, three comment lines and an ID. Every
 * property except ID carries an FSMSTaggedFieldID, so ID sits beside the tagged fields without a
 * tag of its own. The constructor enables the invoice, zeroes the charges, sets the enums to NONE,
 * empties the comments and takes an ID from UniqueID.ObjectID. CloneObject builds on that
 * constructor and then copies every field across, and Clone exposes it through ICloneable.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    [Serializable]
    public class CommercialInvoice : ICloneable
    {

        #region Declarations

        private bool _IsEnabled;
        private TermsOfSale _TermsOfSale;
        private decimal _FreightCharge;
        private decimal _InsuranceCharge;
        private decimal _MiscellaneousCharge;
        private CIMiscellaneousCharges _MiscellaneousChargeType;
        private CIPurposeOfShipment _PurposeOfShipment;
        private string _Comment1;
        private string _Comment2;
        private string _Comment3;
        /// <summary>
        /// The constructor sets this from UniqueID.ObjectID, and CloneObject overwrites it with the
        /// source's value.
        /// </summary>
        private string _ID;

        #endregion

        #region Properties

        [FSMSTaggedFieldID("113", 0)]
        [Description("CI Flag")]
        public bool IsEnabled
        {
            get { return _IsEnabled; }
            set { _IsEnabled = value; }
        }

        [FSMSTaggedFieldID("72", 0)]
        [Description("Terms Of Sale")]
        public TermsOfSale TermsOfSale
        {
            get { return _TermsOfSale; }
            set { _TermsOfSale = value; }
        }

        [FSMSTaggedFieldID("532", 2)]
        [Description("Freight Charge")]
        public decimal FreightCharge
        {
            get { return _FreightCharge; }
            set { _FreightCharge = value; }
        }

        [FSMSTaggedFieldID("533", 2)]
        [Description("Insurance Charge")]
        public decimal InsuranceCharge
        {
            get { return _InsuranceCharge; }
            set { _InsuranceCharge = value; }
        }

        [FSMSTaggedFieldID("534", 2)]
        [Description("Miscellaneous Charge")]
        public decimal MiscellaneousCharge
        {
            get { return _MiscellaneousCharge; }
            set { _MiscellaneousCharge = value; }
        }

        [FSMSTaggedFieldID("1357", 0)]
        [Description("Miscellaneous Charge Type")]
        public CIMiscellaneousCharges MiscellaneousChargeType
        {
            get { return _MiscellaneousChargeType; }
            set { _MiscellaneousChargeType = value; }
        }

        [FSMSTaggedFieldID("2397", 0)]
        [Description("Purpose Of Shipment")]
        public CIPurposeOfShipment PurposeOfShipment
        {
            get { return _PurposeOfShipment; }
            set { _PurposeOfShipment = value; }
        }

        /// <summary>
        /// The three comment lines share the tag 418 and are told apart by the -1, -2 and -3
        /// suffixes.
        /// </summary>
        [FSMSTaggedFieldID("418-1", 0)]
        [Description("Comment 1")]
        public string Comment1
        {
            get { return _Comment1; }
            set { _Comment1 = value; }
        }

        [FSMSTaggedFieldID("418-2", 0)]
        [Description("Comment 2")]
        public string Comment2
        {
            get { return _Comment2; }
            set { _Comment2 = value; }
        }

        [FSMSTaggedFieldID("418-3", 0)]
        [Description("Comment 3")]
        public string Comment3
        {
            get { return _Comment3; }
            set { _Comment3 = value; }
        }

        [Description("ID")]
        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        #endregion

        #region Methods

        public CommercialInvoice CloneObject()
        {
            // The constructor here draws a fresh ID, but the ID line below replaces it, so the
            // copy carries the same ID as the original.
            CommercialInvoice ci = new CommercialInvoice();
            // All eleven fields are copied. Any property added to the class has to be added here
            // as well, or the clone keeps the constructor default for it.
            ci.IsEnabled = IsEnabled;
            ci.Comment1 = this.Comment1;
            ci.Comment2 = this.Comment2;
            ci.Comment3 = this.Comment3;
            ci.FreightCharge = this.FreightCharge;
            ci.ID = this.ID;
            ci.InsuranceCharge = this.InsuranceCharge;
            ci.MiscellaneousCharge = this.MiscellaneousCharge;
            ci.MiscellaneousChargeType = this.MiscellaneousChargeType;
            ci.PurposeOfShipment = this.PurposeOfShipment;
            ci.TermsOfSale = this.TermsOfSale;
            return ci;
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return CloneObject();
        }

        #endregion

        public CommercialInvoice()
        {
            // The ID is written to the field directly and before the other defaults. Unlike B13A,
            // which starts disabled, an invoice starts enabled.
            _ID = UniqueID.ObjectID("CommercialInvoice");
            IsEnabled = true;
            TermsOfSale = TermsOfSale.NONE;
            FreightCharge = 0;
            InsuranceCharge = 0;
            MiscellaneousCharge = 0;
            MiscellaneousChargeType = CIMiscellaneousCharges.NONE;
            Comment1 = "";
            Comment2 = "";
            Comment3 = "";
            PurposeOfShipment = CIPurposeOfShipment.NONE;
        }

        #region ToString

        public override string ToString()
        {
            // The output lists the ID, the terms, the three charges with their type and the three
            // comments; IsEnabled and PurposeOfShipment are not printed. The decimals go through
            // decimal.ToString() with the current culture, so 12.5 prints as "12,5" under a
            // culture that uses a comma as its decimal separator.
            string output = "--- Commercial Invoice ---\n";
            output += "ID: " + _ID + "\n";
            output += "Terms Of Sale: " + TermsOfSale.ToString() + "\n";
            output += "Freight Charge: " + FreightCharge.ToString() + "\n";
            output += "Insurance Charge: " + InsuranceCharge.ToString() + "\n";
            output += "Miscellaneous Charge: " + MiscellaneousCharge.ToString() + "\n";
            output += "Miscellaneous Charge Type: " + MiscellaneousChargeType.ToString() + "\n";
            output += "Comment 1: " + Comment1 + "\n";
            output += "Comment 2: " + Comment2 + "\n";
            output += "Comment 3: " + Comment3 + "\n";
            return output;
        }

        #endregion

    }
}

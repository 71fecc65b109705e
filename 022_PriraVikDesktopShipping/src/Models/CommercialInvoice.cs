/*
 * Holds the commercial-invoice details of a shipment (terms of sale, freight, insurance and
 * miscellaneous charges, purpose of shipment and three comment lines) as a bindable desktop model,
 * raising OnPropertyChanged on every property set. It converts to and from the business-layer
 * CommercialInvoice: the constructor taking one and SetCIObject copy values in, and GetCIObject
 * builds a new one from the current values. CloneObject and Clone produce a copy of this model
 * itself.
 */
using PriraVik.BusinessObjects.Shipping;
using System;
using System.ComponentModel;

namespace PriraVik.Desktop.Shipping.Models
{
    [Serializable]
    public class CommercialInvoice : PriraVik.BusinessObjects.Shipping.BaseModel, ICloneable
    {
        /// <summary>
        /// Backs TermsOfSale; GetCIObject reads this field directly rather than the property.
        /// </summary>
        PriraVik.BusinessObjects.Shipping.TermsOfSale _TermOfSales;
        /// <summary>
        /// Nullable, but the setters below store 0 instead of null, so after construction these
        /// charges hold a number.
        /// </summary>
        Decimal? _FreightCharge;
        Decimal? _InsuranceCharge;
        Decimal? _MiscellaneousCharge;
        PriraVik.BusinessObjects.Shipping.CIMiscellaneousCharges _MiscellaneousChargeType;
        PriraVik.BusinessObjects.Shipping.CIPurposeOfShipment _PurposeOfShipment;
        string _Comment1;
        string _Comment2;
        string _Comment3;

        /// <summary>
        /// The Description text can be read through reflection or component-model metadata as a
        /// display label.
        /// </summary>
        [Description("Terms Of Sale")]
        public PriraVik.BusinessObjects.Shipping.TermsOfSale TermsOfSale
        {
            get { return _TermOfSales; }
            set
            {
                _TermOfSales = value;
                this.OnPropertyChanged("TermsOfSale");
            }
        }

        [Description("Freight Charge")]
        public Decimal? FreightCharge
        {
            get { return _FreightCharge; }
            set
            {
                // Null is stored as zero, so clearing the value gives 0.00 rather than an empty
                // charge.
                if (!value.HasValue)
                    value = 0.0m;

                _FreightCharge = value;
                this.OnPropertyChanged("FreightCharge");
            }
        }

        [Description("Insurance Charge")]
        public Decimal? InsuranceCharge
        {
            get { return _InsuranceCharge; }
            set
            {
                // Same null-to-zero rule as FreightCharge.
                if (!value.HasValue)
                    value = 0.0m;

                _InsuranceCharge = value;
                this.OnPropertyChanged("InsuranceCharge");
            }
        }

        [Description("Miscellaneous Charge")]
        public Decimal? MiscellaneousCharge
        {
            get { return _MiscellaneousCharge; }
            set
            {
                // Same null-to-zero rule as FreightCharge.
                if (!value.HasValue)
                    value = 0.0m;

                _MiscellaneousCharge = value;
                this.OnPropertyChanged("MiscellaneousCharge");
            }
        }

        [Description("Miscellaneous Charge Type")]
        public PriraVik.BusinessObjects.Shipping.CIMiscellaneousCharges MiscellaneousChargeType
        {
            get { return _MiscellaneousChargeType; }
            set
            {
                _MiscellaneousChargeType = value;
                this.OnPropertyChanged("MiscellaneousChargeType");
            }
        }

        [Description("Purpose Of Shipment")]
        public PriraVik.BusinessObjects.Shipping.CIPurposeOfShipment PurposeOfShipment
        {
            get { return _PurposeOfShipment; }
            set
            {
                _PurposeOfShipment = value;
                this.OnPropertyChanged("PurposeOfShipment");
            }
        }

        /// <summary>
        /// Comments start as "" from the default constructor, but null can still be assigned here.
        /// </summary>
        [Description("Comment 1")]
        public String Comment1
        {
            get { return _Comment1; }
            set
            {
                _Comment1 = value;
                this.OnPropertyChanged("Comment1");
            }
        }

        [Description("Comment 2")]
        public String Comment2
        {
            get { return _Comment2; }
            set
            {
                _Comment2 = value;
                this.OnPropertyChanged("Comment2");
            }
        }

        [Description("Comment 3")]
        public String Comment3
        {
            get { return _Comment3; }
            set
            {
                _Comment3 = value;
                this.OnPropertyChanged("Comment3");
            }
        }

        /// <summary>
        /// To ensure that cloned object gets all properties
        /// </summary>
        /// <returns>cloned object</returns>
        public CommercialInvoice CloneObject()
        {
            // The default constructor runs first and sets its defaults, then the initializer
            // overwrites each of them through the setters, so the copy raises its own
            // property-changed notifications.
            return new CommercialInvoice()
            {
                Comment1 = this.Comment1,
                Comment2 = this.Comment2,
                Comment3 = this.Comment3,
                FreightCharge = this.FreightCharge,
                InsuranceCharge = this.InsuranceCharge,
                MiscellaneousCharge = this.MiscellaneousCharge,
                MiscellaneousChargeType = this.MiscellaneousChargeType,
                PurposeOfShipment = this.PurposeOfShipment,
                TermsOfSale = this.TermsOfSale
            };
        }

        public PriraVik.BusinessObjects.Shipping.CommercialInvoice GetCIObject()
        {
            // Charges are copied only when they have a value; a null charge leaves the new
            // object's field as its own type initializes it.
            PriraVik.BusinessObjects.Shipping.CommercialInvoice i = new PriraVik.BusinessObjects.Shipping.CommercialInvoice();
            i.Comment1 = this.Comment1;
            i.Comment2 = this.Comment2;
            i.Comment3 = this.Comment3;
            if (this.FreightCharge.HasValue)
                i.FreightCharge = this.FreightCharge.Value;
            if (this.InsuranceCharge.HasValue)
                i.InsuranceCharge = this.InsuranceCharge.Value;
            if (this.MiscellaneousCharge.HasValue)
                i.MiscellaneousCharge = this.MiscellaneousCharge.Value;


            // Each enum is rebuilt from its name string with Enum.Parse, which throws if that
            // string is not a member of the target enum.
            i.MiscellaneousChargeType = (PriraVik.BusinessObjects.Shipping.CIMiscellaneousCharges)Enum.Parse(typeof(PriraVik.BusinessObjects.Shipping.CIMiscellaneousCharges), MiscellaneousChargeType.ToString());
            i.PurposeOfShipment = (PriraVik.BusinessObjects.Shipping.CIPurposeOfShipment)Enum.Parse(typeof(PriraVik.BusinessObjects.Shipping.CIPurposeOfShipment), PurposeOfShipment.ToString());
            i.TermsOfSale = (PriraVik.BusinessObjects.Shipping.TermsOfSale)Enum.Parse(typeof(PriraVik.BusinessObjects.Shipping.TermsOfSale), _TermOfSales.ToString());
            return i;
        }

        public void SetCIObject(PriraVik.BusinessObjects.Shipping.CommercialInvoice i)
        {
            // A null source is ignored and leaves this model unchanged.
            if (i == null)
                return;

            // Values are read from a copy made by the source's CloneObject rather than from the
            // source itself.
            PriraVik.BusinessObjects.Shipping.CommercialInvoice j = i.CloneObject();

            this.Comment1 = j.Comment1;
            this.Comment2 = j.Comment2;
            this.Comment3 = j.Comment3;
            // Only positive charges overwrite the current ones; for example, if this FreightCharge
            // is 12.50 and the source has 0, this model keeps 12.50.
            if (j.FreightCharge > 0.0m)
                this.FreightCharge = j.FreightCharge;
            if (j.InsuranceCharge > 0.0m)
                this.InsuranceCharge = j.InsuranceCharge;
            if (j.MiscellaneousCharge > 0.0m)
                this.MiscellaneousCharge = j.MiscellaneousCharge;

            // Unlike the charges, these enum values and the comments are always copied.
            this.MiscellaneousChargeType = j.MiscellaneousChargeType;
            this.PurposeOfShipment = j.PurposeOfShipment;
            this.TermsOfSale = j.TermsOfSale;
        }

        /// <summary>
        /// Requires a non-null source; every value is copied through the setters, so null charges
        /// become 0.
        /// </summary>
        public CommercialInvoice(PriraVik.BusinessObjects.Shipping.CommercialInvoice c)
        {
            this.Comment1 = c.Comment1;
            this.Comment2 = c.Comment2;
            this.Comment3 = c.Comment3;
            this.FreightCharge = c.FreightCharge;
            this.InsuranceCharge = c.InsuranceCharge;
            this.MiscellaneousCharge = c.MiscellaneousCharge;
            // As in GetCIObject, the enums pass through their names with Enum.Parse.
            this.MiscellaneousChargeType = (PriraVik.BusinessObjects.Shipping.CIMiscellaneousCharges)Enum.Parse(typeof(PriraVik.BusinessObjects.Shipping.CIMiscellaneousCharges), c.MiscellaneousChargeType.ToString());
            this.PurposeOfShipment = (PriraVik.BusinessObjects.Shipping.CIPurposeOfShipment)Enum.Parse(typeof(PriraVik.BusinessObjects.Shipping.CIPurposeOfShipment), c.PurposeOfShipment.ToString());
            this.TermsOfSale = (PriraVik.BusinessObjects.Shipping.TermsOfSale)Enum.Parse(typeof(PriraVik.BusinessObjects.Shipping.TermsOfSale), c.TermsOfSale.ToString());
        }

        /// <summary>
        /// Implements ICloneable by returning the same copy that CloneObject builds, boxed as
        /// object.
        /// </summary>
        public object Clone()
        {
            return this.CloneObject();
        }

        /// <summary>
        /// Sets the defaults: terms EXWorks, zero charges, no miscellaneous charge type, empty
        /// comments and purpose NotSold.
        /// </summary>
        public CommercialInvoice()
        {
            this.TermsOfSale = PriraVik.BusinessObjects.Shipping.TermsOfSale.EXWorks;
            this.FreightCharge = 0.0m;
            this.InsuranceCharge = 0.0m;
            this.MiscellaneousCharge = 0.0m;
            this.MiscellaneousChargeType = PriraVik.BusinessObjects.Shipping.CIMiscellaneousCharges.NONE;
            this.Comment1 = "";
            this.Comment2 = "";
            this.Comment3 = "";
            this.PurposeOfShipment = PriraVik.BusinessObjects.Shipping.CIPurposeOfShipment.NotSold;
        }
    }
}

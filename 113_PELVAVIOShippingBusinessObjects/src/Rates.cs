/*
 * Holds a rate quote and the rating settings that carry it. Rates keeps a net rate, a VAT charge,
 * an optional arrival date and a list of charges, and derives the total from the two amounts;
 * Rating pairs an enabled flag and login fields with a Rates object. Both clone through
 * ReflectionCopy.DeepCopy.
 */
namespace PELVAVIO.Shipping.BusinessObjects
{
    using System;
    using System.Collections.Generic;

    public class Rates : ICloneable
    {
        #region Private properties

        private decimal _ShipmentRate;
        private decimal _VATCharge;
        private DateTime? _EstimatedArrivalDate;
        private List<Charges> _Charges;

        #endregion

        #region Constructor

        public Rates()
        {
            ShipmentRate = 0M;
            VATCharge = 0M;
            // Null stands for no arrival date given.
            EstimatedArrivalDate = null;
            // The charges list starts empty, not null, so it can be enumerated straight away.
            this.Charges = new List<Charges>();
        }

        #endregion

        #region Properties

        public decimal ShipmentRate
        {
            get
            {
                return _ShipmentRate;
            }
            set
            {
                _ShipmentRate = value;
            }
        }

        public decimal VATCharge
        {
            get
            {
                return _VATCharge;
            }
            set
            {
                _VATCharge = value;
            }
        }

        public DateTime? EstimatedArrivalDate
        {
            get
            {
                return _EstimatedArrivalDate;
            }
            set
            {
                _EstimatedArrivalDate = value;
            }
        }

        public List<Charges> Charges
        {
            get
            {
                return _Charges;
            }
            set
            {
                _Charges = value;
            }
        }

        /// <summary>
        /// Shipment Rate + Vat = Total
        /// </summary>
        public decimal TotalShipmentRate
        {
            get
            {
                // Computed on each read from the two fields: ShipmentRate 100.00 and VATCharge
                // 20.00 give 120.00. Decimal addition throws OverflowException if the sum passes
                // decimal.MaxValue.
                return _ShipmentRate + _VATCharge;
            }
        }
        #endregion


        #region ICloneable Members

        public object Clone()
        {
            return this.CloneObject();
        }

        public Rates CloneObject()
        {
            return (Rates)ReflectionCopy.DeepCopy(this);
        }

        #endregion
    }

    public class Rating : ICloneable
    {
        #region Constructor

        public Rating()
        {
            this.Enabled = false;
            // A new Rating always has a Rates object with zero amounts, so Rates.TotalShipmentRate
            // reads 0 until it is filled.
            this.Rates = new Rates();
            this.UserName = "";
            // User name and password start as empty strings rather than null.
            this.Password = "";
        }
        #endregion

        #region Properties

        public bool Enabled { get; set; }
        public Rates Rates { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return this.CloneObject();
        }
        public Rating CloneObject()
        {
            return (Rating)ReflectionCopy.DeepCopy(this);
        }

        #endregion
    }
}

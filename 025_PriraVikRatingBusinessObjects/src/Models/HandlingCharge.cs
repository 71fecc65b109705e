/*
 * Holds up to two handling charges, each a HandlingChargeType paired with a decimal amount, as a
 * bindable model built on BaseModel. Every setter stores its value and then raises a change
 * notification whose name is taken from the running setter. CloneObject produces an independent
 * copy of the four values.
 */
using System;

namespace PriraVik.Rating.BusinessObjects.Models
{
    using PriraVik.Rating.BusinessObjects.Enums;
    using System.ComponentModel;


    /// <summary>
    /// Class to store Handling Charge details
    /// </summary>
    public class HandlingCharge : BaseModel
    {
        private HandlingChargeType _HandlingChargeType1;
        private decimal _HandlingChargeAmount1;

        private HandlingChargeType _HandlingChargeType2;
        private decimal _HandlingChargeAmount2;

        /// <summary>
        /// Starts both slots at zero with type NONE. These assignments go through the setters, so
        /// each one raises a notification while the object is still being built.
        /// </summary>
        public HandlingCharge()
        {
            HandlingChargeAmount1 = decimal.Zero;
            HandlingChargeType1 = HandlingChargeType.NONE;

            HandlingChargeAmount2 = decimal.Zero;
            HandlingChargeType2 = HandlingChargeType.NONE;
        }


        [Description("Handling Charge Type 1")]
        public HandlingChargeType HandlingChargeType1
        {
            get => _HandlingChargeType1;

            set
            {
                _HandlingChargeType1 = value;
                // GetCurrentMethod returns the accessor itself, whose name is
                // "set_HandlingChargeType1". Substring(4) drops the four-character "set_" prefix,
                // so listeners receive "HandlingChargeType1", the property's name.
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }


        [Description("Handling Charge Amount 1")]
        public decimal HandlingChargeAmount1
        {
            get => _HandlingChargeAmount1;

            set
            {
                _HandlingChargeAmount1 = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }


        [Description("Handling Charge Type 2")]
        public HandlingChargeType HandlingChargeType2
        {
            get => _HandlingChargeType2;

            set
            {
                _HandlingChargeType2 = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }


        [Description("Handling Charge Amount 2")]
        public decimal HandlingChargeAmount2
        {
            get => _HandlingChargeAmount2;

            set
            {
                _HandlingChargeAmount2 = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Clone constructor
        /// </summary>
        /// <returns></returns>
        public HandlingCharge CloneObject()
        {
            // Copies all four values into a new instance. They are enum and decimal values, so the
            // copy shares nothing with the original. The initializer runs after the constructor's
            // defaults, so each property is set twice on the copy and notifies both times.
            return new HandlingCharge
            {
                HandlingChargeAmount1 = this.HandlingChargeAmount1,
                HandlingChargeType1 = this.HandlingChargeType1,
                HandlingChargeAmount2 = this.HandlingChargeAmount2,
                HandlingChargeType2 = this.HandlingChargeType2
            };
        }

        /// <summary>
        /// Equality and hashing defer entirely to BaseModel. Two HandlingCharge objects with
        /// identical amounts and types are equal only if BaseModel's comparison says so.
        /// </summary>
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}

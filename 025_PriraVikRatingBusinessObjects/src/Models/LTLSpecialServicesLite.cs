/*
 * Holds shipment-level service options for an LTL shipment: a freight-direct option, a COD amount,
 * and yes/no flags for delivery, pickup, liftgate, access and length handling. Every property
 * stores its value and then raises a change notification, even when the new value equals the old
 * one, since no setter compares. The constructor passes through those setters to set every option
 * to off, zero or FreightDirectType.None.
 */
using PriraVik.Rating.BusinessObjects.Enums;
using System.ComponentModel;

namespace PriraVik.Rating.BusinessObjects.Models
{
    public class LTLSpecialServicesLite : BaseModel
    {
        #region Private Variables
        /// <summary>
        /// Holds one FreightDirectType member and starts at FreightDirectType.None.
        /// </summary>
        private FreightDirectType _FreightDirectOptions;

        /// <summary>
        /// Decimal keeps the COD amount exact in base ten. It starts at 0, and no setter here
        /// rejects a negative value.
        /// </summary>
        private decimal _CODAmount;
        private bool _CallBeforeDelivery;
        private bool _EmailAlerts;
        private bool _FreezableProtection;
        private bool _GuaranteedPlus;
        private bool _InsideDelivery;
        private bool _InsidePickup;
        /// <summary>
        /// LiftGateRequired is a separate flag from LiftgateAtDelivery and LiftgateAtPickup. This
        /// class does not link them, so setting one leaves the others unchanged.
        /// </summary>
        private bool _LiftGateRequired;
        private bool _LiftgateAtDelivery;
        private bool _LiftgateAtPickup;
        private bool _LimitedAccessDelivery;
        private bool _LimitedAccessPickup;
        /// <summary>
        /// OversizeExtremeLength and OverLength are two independent flags; nothing here makes one
        /// imply the other.
        /// </summary>
        private bool _OversizeExtremeLength;
        private bool _OverLength;
        #endregion Private Variables

        /// <summary>
        /// The false and zero values match what the bool and decimal fields already hold. Going
        /// through the setters still fires fifteen change notifications during construction.
        /// </summary>
        public LTLSpecialServicesLite()
        {
            CODAmount = 0;
            CallBeforeDelivery = false;
            EmailAlerts = false;
            FreezableProtection = false;
            GuaranteedPlus = false;
            InsideDelivery = false;
            InsidePickup = false;
            LiftgateAtDelivery = false;
            LiftgateAtPickup = false;
            LiftGateRequired = false;
            LimitedAccessDelivery = false;
            LimitedAccessPickup = false;
            OversizeExtremeLength = false;
            OverLength = false;
            FreightDirectOptions = FreightDirectType.None;
        }

        #region Public Properties

        /// <summary>
        /// Freight Direct Options
        /// </summary>
        [Description("Freight Direct Options")]
        public FreightDirectType FreightDirectOptions
        {
            get => _FreightDirectOptions;
            set
            {
                _FreightDirectOptions = value;
                // Substring(4) strips "set_" from the accessor name "set_FreightDirectOptions", so
                // listeners receive "FreightDirectOptions".
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }


        [Description("COD Amount")]
        public decimal CODAmount
        {
            get { return _CODAmount; }
            // Each one-line setter stores the field before notifying. A listener that reads the
            // property inside its handler therefore already sees the new value.
            set { _CODAmount = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        [Description("Call Before Delivery")]
        public bool CallBeforeDelivery
        {
            get { return _CallBeforeDelivery; }
            set { _CallBeforeDelivery = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        [Description("Email Alerts")]
        public bool EmailAlerts
        {
            get { return _EmailAlerts; }
            set { _EmailAlerts = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        [Description("Freezable Protection")]
        public bool FreezableProtection
        {
            get { return _FreezableProtection; }
            set { _FreezableProtection = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        [Description("Guaranteed Plus")]
        public bool GuaranteedPlus
        {
            get { return _GuaranteedPlus; }
            set { _GuaranteedPlus = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        [Description("Inside Delivery")]
        public bool InsideDelivery
        {
            get { return _InsideDelivery; }
            set { _InsideDelivery = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        [Description("Inside Pickup")]
        public bool InsidePickup
        {
            get { return _InsidePickup; }
            set { _InsidePickup = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        [Description("Lift Gate Required")]
        public bool LiftGateRequired
        {
            get { return _LiftGateRequired; }
            set { _LiftGateRequired = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }
        
        [Description("Lift Gate At Delivery")]
        public bool LiftgateAtDelivery
        {
            get { return _LiftgateAtDelivery; }
            set { _LiftgateAtDelivery = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        [Description("Lift Gate At Pickup")]
        public bool LiftgateAtPickup
        {
            get { return _LiftgateAtPickup; }
            set { _LiftgateAtPickup = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        [Description("Limited Access Delivery")]
        public bool LimitedAccessDelivery
        {
            get { return _LimitedAccessDelivery; }
            set { _LimitedAccessDelivery = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        [Description("Limited Access Pickup")]
        public bool LimitedAccessPickup
        {
            get { return _LimitedAccessPickup; }
            set { _LimitedAccessPickup = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        [Description("Oversize Extreme Length")]
        public bool OversizeExtremeLength
        {
            get { return _OversizeExtremeLength; }
            set { _OversizeExtremeLength = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        [Description("Over Length")]
        public bool OverLength
        {
            get { return _OverLength; }
            // Uses nameof instead of the reflection lookup. Both give the same property name,
            // "OverLength".
            set { _OverLength = value; OnPropertyChanged(nameof(OverLength)); }
        }

        #endregion Public Properties
    }
}

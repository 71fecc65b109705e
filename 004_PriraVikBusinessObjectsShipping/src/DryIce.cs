/*
 * Holds the dry-ice special service for a shipment: a weight, its unit, and the enabled state kept
 * by SpecialServicesBaseObject, which DryIceFlag exposes read-only. The constructor registers the
 * service with the base under "Dry Ice" and starts at zero weight in LBS. CloneObject builds a
 * copy through that constructor, then overwrites the weight, unit and enabled state.
 */
using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    //This class is handles the Dry Ice object
    [Serializable()]

    public class DryIce : SpecialServicesBaseObject, ICloneable
    {
        /// <summary>
        /// Not range-checked: any double, including a negative value or NaN, is stored as given.
        /// </summary>
        private double _weight;
        private WeightType _WeightType;

        #region Properties

        [FSMSTaggedFieldID("1268", 0)]
        [Description("Dry Ice Flag")]
        public Boolean DryIceFlag
        {
            // Has no setter and no field of its own, so it always reports the base class's
            // IsEnabled.
            get { return IsEnabled; }
        }

        [FSMSTaggedFieldID("1684", 2)]
        [Description("Weight")]
        public double Weight
        {
            get
            {
                return _weight;
            }
            set
            {
                _weight = value;
            }
        }

        [Description("Units")]
        public WeightType WeightType
        {
            get
            {
                return _WeightType;
            }
            set
            {
                _WeightType = value;
            }
        }


        #endregion

        #region Public Methods

        /// <summary>
        /// Clone the object and return a copy in its current state
        /// </summary>
        public DryIce CloneObject()
        {
            DryIce clone = new DryIce();
            clone.Weight = Weight;
            clone.IsEnabled = IsEnabled;
            clone.WeightType = this.WeightType;

            return clone;
        }

        public object Clone()
        {
            return CloneObject();
        }

        #endregion

        #region Constructors & Destructors

        /// <summary>
        /// Constructor
        /// </summary>
        public DryIce()
            : base("Dry Ice")
        {
            _weight = 0;
            this.WeightType = WeightType.LBS;

        }

        #endregion

        #region ToString()

        /// <summary>
        /// To string method
        /// </summary>
        public override string ToString()
        {
            // The unit is not part of the text: a weight of 5 prints as "Weight: 5" whatever
            // WeightType holds.
            return ("*** Dry Ice Object ***" +
                "\nWeight: " + _weight.ToString() +
                "\n" + base.ToString());
        }

        #endregion

    }
}

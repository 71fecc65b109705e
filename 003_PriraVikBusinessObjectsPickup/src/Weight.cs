using System;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// A weight in a pickup request or reply. Setting Units or Value also marks it as given, so the
    /// engine sends what a screen set without the screen setting the Specified flag as well.
    /// </summary>
    [Serializable]
    public class Weight
    {
        private WeightUnits _units;
        private decimal _value;

        public bool UnitsSpecified { get; set; }

        public WeightUnits Units
        {
            get { return _units; }
            set { _units = value; UnitsSpecified = true; }
        }

        public bool ValueSpecified { get; set; }

        public decimal Value
        {
            get { return _value; }
            set { _value = value; ValueSpecified = true; }
        }
    }
}

/*
 * Models the dry-ice special service with a decimal weight and a UN number, each raising a change
 * notification when set.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects
{
    [Serializable()]
    public class DryIce : BaseSpecialService, ICloneable
    {
        private decimal _Weight;
        private string _UNNumber;

        public decimal Weight
        {
            get { return _Weight; }
            set
            {
                _Weight = value;
                OnPropertyChanged("Weight");
            }
        }

        public string UNNumber
        {
            get { return _UNNumber; }
            set
            {
                _UNNumber = value;
                OnPropertyChanged("UNNumber");
            }
        }

        /// <summary>
        /// Re-raises Enabled and Weight so a container, as HazardousMaterials does, can refresh
        /// bindings. UNNumber is not included.
        /// </summary>
        public void PropertyNotification()
        {
            OnPropertyChanged("Enabled");
            OnPropertyChanged("Weight");
        }

        /// <summary>
        /// Sets the dry-ice option type, zero weight and a default UN number. Enabled is left as
        /// the base class sets it.
        /// </summary>
        public DryIce()
        {
            OptionType = PELVAVIO.Shipping.BusinessObjects.Enums.SpecialServiceTypes.PELVAVIO_DRY_ICE;
            Weight = 0.0M;
            UNNumber = "1845";
        }

        public object Clone()
        {
            return this.CloneObject();
        }

        public DryIce CloneObject()
        {
            return (DryIce)ReflectionCopy.DeepCopy(this);
        }
    }
}

/*
 * Models the insurance special service with a decimal amount that raises a change notification
 * when set. A new instance has amount zero and the insurance option type.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects
{
    [Serializable()]
    public class Insurance : BaseSpecialService, ICloneable
    {
        private decimal _Amount;

        public decimal Amount
        {
            get { return _Amount; }
            set
            {
                _Amount = value;
                OnPropertyChanged("Amount");
            }
        }

        public Insurance()
        {
            Amount = 0.0M;
            OptionType = PELVAVIO.Shipping.BusinessObjects.Enums.SpecialServiceTypes.PELVAVIO_INSURANCE;
        }

        public object Clone()
        {
            return this.CloneObject();
        }

        public Insurance CloneObject()
        {
            return (Insurance)ReflectionCopy.DeepCopy(this);
        }
    }
}

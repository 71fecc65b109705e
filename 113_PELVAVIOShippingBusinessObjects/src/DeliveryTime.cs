/*
 * Models a deliver-by special service whose chosen time slot drives both the Enabled flag and the
 * option type it reports.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects
{
    [Serializable()]
    public class DeliveryTime : BaseSpecialService, ICloneable
    {
        private Enums.DeliverBySpecialServiceOptions _SpecialServiceDeliveryTime;

        /// <summary>
        /// Hides the base OptionType with new, so code holding a BaseSpecialService reference reads
        /// the base value instead. Here the value is parsed by name, so every non-NONE
        /// DeliverBySpecialServiceOptions name must also exist in SpecialServiceTypes, or
        /// Enum.Parse throws.
        /// </summary>
        public new Enums.SpecialServiceTypes OptionType
        {
            get
            {
                if (this.SpecialServiceDeliveryTime == Enums.DeliverBySpecialServiceOptions.NONE)
                    return Enums.SpecialServiceTypes.NONE;
                else
                    return (PELVAVIO.Shipping.BusinessObjects.Enums.SpecialServiceTypes)System.Enum.Parse(typeof(PELVAVIO.Shipping.BusinessObjects.Enums.SpecialServiceTypes), this.SpecialServiceDeliveryTime.ToString());
                }
          }

        public Enums.DeliverBySpecialServiceOptions SpecialServiceDeliveryTime
        {
            get { return _SpecialServiceDeliveryTime; }
            set { _SpecialServiceDeliveryTime = value;
                OnPropertyChanged("SpecialServiceDeliveryTime");
                // Keeps Enabled in step with the slot: NONE disables the service and any other
                // value enables it.
                if (value == Enums.DeliverBySpecialServiceOptions.NONE) this.Enabled = false; else this.Enabled = true;
            }
        }
        public DeliveryTime()
        {
            this.Enabled = false;
            SpecialServiceDeliveryTime = Enums.DeliverBySpecialServiceOptions.NONE;
         }

        public object Clone()
        {
            return this.CloneObject();
        }

        public DeliveryTime CloneObject()
        {
            return (DeliveryTime)ReflectionCopy.DeepCopy(this);
        }
    }
}

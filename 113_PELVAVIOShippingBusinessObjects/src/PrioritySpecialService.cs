/*
 * Priority special-service option built on BaseSpecialService. The constructor marks it disabled
 * and sets OptionType to the priority type, and Clone and CloneObject copy it through
 * ReflectionCopy.DeepCopy.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects
{
    [Serializable()]
   public  class PrioritySpecialService : BaseSpecialService, ICloneable
    {
      
        #region Constructor
        public PrioritySpecialService()
            : base()
        {
            this.Enabled = false;
            this.OptionType = Enums.SpecialServiceTypes.PELVAVIO_Priority;
        }
        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return CloneObject();
        }

        #endregion

        public PrioritySpecialService CloneObject()
        {
            return (PrioritySpecialService)ReflectionCopy.DeepCopy(this);
        }
    }
}

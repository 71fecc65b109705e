using System;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects
{

    /// <summary>
    /// Uses the enhanced-liability option type and starts disabled; unlike the other options
    /// here it is not marked Serializable.
    /// </summary>
    public class EnhancedLiability : BaseSpecialService, ICloneable
    {
        public EnhancedLiability()
        {
            OptionType = SpecialServiceTypes.PELVAVIO_ENHANCED_LIABILITY;
            Enabled = false;
        }


        #region ICloneable Members

        public object Clone()
        {
            return this.CloneObject();
        }
        public EnhancedLiability CloneObject()
        {
            // Deep copy by reflection, so the clone shares no references with the original.
            return (EnhancedLiability)ReflectionCopy.DeepCopy(this);
        }
        #endregion
    }

}

using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Hides the shipment from the recipient's shipment visibility tools.
    /// Off until IsEnabled is set.
    /// </summary>
    [Serializable]
    public class BlockInsightVisibility : SpecialServicesBaseObject, ICloneable
    {
        public BlockInsightVisibility()
            : base("Block Insight Visibility")
        {
        }

        public BlockInsightVisibility CloneObject()
        {
            BlockInsightVisibility clone = (BlockInsightVisibility)MemberwiseClone();
            return clone;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}

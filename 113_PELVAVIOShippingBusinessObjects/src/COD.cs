/*
 * Describes the cash-on-delivery special service, which holds a money value and a collection type.
 * Copies come from ReflectionCopy.DeepCopy.
 */
using System;
namespace PELVAVIO.Shipping.BusinessObjects
{

    [Serializable()]
    public class COD : BaseSpecialService, ICloneable
    {
        public PELVAVIOMoney Value { get; set; }
        public PELVAVIO.Shipping.BusinessObjects.Enums.CODCollectionType CollectionType { get; set; }
        /// <summary>
        /// Sets the COD option type, a new zero money value and the NONE collection type, so Value
        /// is non-null straight after construction.
        /// </summary>
        public COD()
        {
            OptionType = Enums.SpecialServiceTypes.PELVAVIO_COD;
            Value = new PELVAVIOMoney();
            CollectionType = Enums.CODCollectionType.NONE;
        }
        public object Clone()
        {
            return this.CloneObject();
        }

        public COD CloneObject()
        {
            return (COD)ReflectionCopy.DeepCopy(this);
        }
    }
}

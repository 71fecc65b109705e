using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// LBS is first, so it is the default value 0 of an uninitialized WeightType.
    /// </summary>
    public enum WeightType
    {
        [FSMSEnumValue("LBS")]
        [Description("Pounds")]
        LBS,
        [FSMSEnumValue("KGS")]
        [Description("Kilograms")]
        KGS,

        // Names that the Basic User Profile screen (060) uses.
        LB,
        Total,
        // Names that the rates screen (021) uses.
        NONE,
        USE_POUNDS,
        Undefined,
        ACTUAL
    }
}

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
        Total,
        // Names that the rates screen (021) uses.
        NONE,
        Undefined,
        ACTUAL,
        // Pounds under the names 060 and 021 use for it.
        [FSMSEnumValue("LBS")]
        [Description("Pounds")]
        LB = LBS,
        [FSMSEnumValue("LBS")]
        [Description("Pounds")]
        USE_POUNDS = LBS,
    }
}

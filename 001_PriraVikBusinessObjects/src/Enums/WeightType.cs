using System.ComponentModel;

namespace PriraVik.BusinessObjects.Enums
{
    /// <summary>
    /// LBS is 0, so pounds is the default weight unit.
    /// </summary>
    public enum WeightType
    {
        [Description("Pounds")]       
        LBS = 0,
        [Description("Kilograms")]
        KG = 1,
        // Further names that callers use.
        NotSet = 2,
        LB = 3,
        lb = 4,
        Pound = 5,
        Pounds = 6,
        POUNDS = 7,
        L = 8,
        Imperial = 9,
        Kg = 10,
        KGS = 11,
        K = 12,
        Kilogram = 13,
        Kilograms = 14,
        Item = 15
    }
}

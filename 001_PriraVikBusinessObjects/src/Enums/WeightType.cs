/*
 * Weight units: LBS is 0 and so the default, KG is 1, and every alias maps onto one of those two,
 * apart from NotSet (2) and Item (15).
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Enums
{
    public enum WeightType
    {
        [Description("Pounds")]       
        LBS = 0,
        [Description("Kilograms")]
        KG = 1,
        // Further names that callers use.
        NotSet = 2,
        [Description("Pounds")]
        LB = LBS,
        /// <summary>
        /// lb and LB differ only by case; Enum.Parse with ignoreCase set matches either, and both
        /// give 0.
        /// </summary>
        [Description("Pounds")]
        lb = LBS,
        [Description("Pounds")]
        Pound = LBS,
        [Description("Pounds")]
        Pounds = LBS,
        [Description("Pounds")]
        POUNDS = LBS,
        [Description("Pounds")]
        L = LBS,
        [Description("Pounds")]
        Imperial = LBS,
        [Description("Kilograms")]
        Kg = KG,
        [Description("Kilograms")]
        KGS = KG,
        [Description("Kilograms")]
        K = KG,
        [Description("Kilograms")]
        Kilogram = KG,
        [Description("Kilograms")]
        Kilograms = KG,
        Item = 15
    }
}

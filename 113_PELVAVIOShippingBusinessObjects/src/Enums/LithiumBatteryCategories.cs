/*
 * Lithium battery categories whose Description names a UN number and packing instruction. NONE has
 * no explicit value, so it is 0, and it has no Description.
 */
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    public enum LithiumBatteryCategories
    {
        NONE,
        [Description("UN3480 Lithium Ion Batteries, in compliance with section II of PI965")]
        UN3480=20,
        [Description("UN3481 Lithium Ion Batteries, in compliance with section II of PI966")]
        UN3481_Packed=30,
        [Description("UN3481 Lithium Ion Batteries, in compliance with section II of PI967")]
        UN3481_Contained=40,
        [Description("UN3090 Lithium Metal Batteries, in compliance with section II of PI968")]
        UN3090=50,
        [Description("UN3091 Lithium Metal Batteries, in compliance with section II of PI969")]
        UN3091_Packed=60,
        /// <summary>
        /// The next member, Category1 = 71, is one past this value and has no Description.
        /// </summary>
        [Description("UN3091 Lithium Metal Batteries, in compliance with section II of PI970")]
        UN3091_Contained=70,
        // Names 052's screens use.
        Category1 = 71
    }
}

/*
 * Lithium battery categories in steps of 10 from 20 to 70, leaving 10 unused; display text sits in
 * Description attributes, and no member has a PELVAVIOConversion code.
 */
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    public enum LithiumBatteryCategories
    {
        /// <summary>
        /// NONE carries no Description attribute, unlike every other member, so a Description
        /// lookup on it finds none.
        /// </summary>
        NONE = 0,
        [Description("UN3480 Lithium Ion Batteries, in compliance with section II of PI965")] UN3480 = 20,
        [Description("UN3481 Lithium Ion Batteries, in compliance with section II of PI966")] UN3481_Packed = 30,
        [Description("UN3481 Lithium Ion Batteries, in compliance with section II of PI967")] UN3481_Contained = 40,
        [Description("UN3090 Lithium Metal Batteries, in compliance with section II of PI968")] UN3090 = 50,
        [Description("UN3091 Lithium Metal Batteries, in compliance with section II of PI969")] UN3091_Packed = 60,
        [Description("UN3091 Lithium Metal Batteries, in compliance with section II of PI970")] UN3091_Contained = 70,
    }
}

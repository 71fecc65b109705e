/*
 * Lists the purposes a shipment can be declared for. Each real member carries a two-digit
 * FSMSEnumValue code, a "letter - text" DropDownDisplay label and a Description. NONE (0) is the
 * "Select" placeholder and has no code. From Sold to PersonalEffects the values run 1 to 6, and
 * each code is that value zero-padded, so Gift = 3 has code "03".
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    public enum CIPurposeOfShipment
    {
        [DropDownDisplay("Select")]
        [Description("None")]
        NONE = 0,
        [FSMSEnumValue("01")]
        [DropDownDisplay("S - Sold")]
        [Description("Sold")]
        Sold = 1,
        [FSMSEnumValue("02")]
        [DropDownDisplay("N - Not Sold" )]
        [Description("Not Sold")]
        NotSold = 2,
        [FSMSEnumValue("03")]
        [DropDownDisplay("G - Gift" )]
        [Description("Gift")]
        Gift = 3,
        /// <summary>
        /// The label letter is a display mnemonic and not the code: Sample shows "A" but its code
        /// is "04".
        /// </summary>
        [FSMSEnumValue("04")]
        [DropDownDisplay("A - Sample" )]
        [Description("Sample")]
        Sample = 4,
        [FSMSEnumValue("05")]
        [DropDownDisplay("R - Repair And Return")]
        [Description("Repair And Return")]
        RepairAndReturn = 5,
        [FSMSEnumValue("06")]
        [DropDownDisplay("P - Personal Effects")]
        [Description("Personal Effects")]
        PersonalEffects = 6,
        // Names that the shipping SQL provider (027) uses; no member of this enum stands for them yet.
        BARTER = 7,
    }
}

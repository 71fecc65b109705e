/*
 * Packaging choices for LTL freight, each with a two-digit code in FSMSEnumValue and a display
 * text in Description. Because NONE takes 0 and the coded members follow in code order, each
 * member's numeric value matches its code: PAL is 1 with code "01", and CAN is 26 with code "26".
 * Inserting or reordering members breaks that match.
 */
using System.ComponentModel;
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.BusinessObjects.Pickup
{
    public enum LTLPackaging
    {
        /// <summary>
        /// NONE, shown as "Select", is the default and has no code.
        /// </summary>
        [Description("Select")]
        NONE,
        
        /// <summary>
        /// PAL is Pallet here; in AdmissibilityPackageType the same name means Pail, and pail here
        /// is PAI.
        /// </summary>
        [FSMSEnumValue("01"),
        Description("Pallet")]
        PAL,
        [FSMSEnumValue("02"),
        Description("Skid")]
        SKD,
        [FSMSEnumValue("03"),
        Description("Bag")]
        BAG,
        [FSMSEnumValue("04"),
        Description("Barrel")]
        BBL,
        [FSMSEnumValue("05"),
        Description("Basket")]
        BSK,
        [FSMSEnumValue("06"),
        Description("Box")]
        BOX,
        [FSMSEnumValue("07"),
        Description("Bucket")]
        BXT,
        [FSMSEnumValue("08"),
        Description("Bundle")]
        BDL,
        [FSMSEnumValue("09"),
        Description("Carton")]
        CTN,
        [FSMSEnumValue("10"),
        Description("Case")]
        CAS,
        [FSMSEnumValue("11"),
        Description("Container")]
        CNT,
        [FSMSEnumValue("12"),
        Description("Crate")]
        CRT,
        [FSMSEnumValue("13"),
        Description("Cylinder")]
        CYL,
        [FSMSEnumValue("14"),
        Description("Drum")]
        DRM,
        [FSMSEnumValue("15"),
        Description("Envelope")]
        ENV,
        [FSMSEnumValue("16"),
        Description("Hamper")]
        HAM,
        [FSMSEnumValue("17"),
        Description("Other")]
        OTH,
        [FSMSEnumValue("18"),
        Description("Pail")]
        PAI,
        [FSMSEnumValue("19"),
        Description("Piece")]
        PCS,
        [FSMSEnumValue("20"),
        Description("Reel")]
        REL,
        [FSMSEnumValue("21"),
        Description("Roll")]
        ROL,
        [FSMSEnumValue("22"),
        Description("Tank")]
        TNK,
        [FSMSEnumValue("23"),
        Description("Tube")]
        TBE,
        [FSMSEnumValue("24"),
        Description("Loose")]
        LOS,
        [FSMSEnumValue("25"),
        Description("Bottle")]
        BOT,
        /// <summary>
        /// CAN is last; a member appended after it takes value 27 and keeps the value-to-code match
        /// only if given code "27".
        /// </summary>
        [FSMSEnumValue("26"),
        Description("Can")]
        CAN
    }
}

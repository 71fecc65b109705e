/*
 * Lists package kinds, each pairing a short code in FSMSEnumValue with a display text in
 * Description. NONE carries only the "Select" text and no code, so it stands for no choice made.
 */
using System.ComponentModel;
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Members take implicit values 0 to 29 in listed order, so inserting or reordering one changes
    /// the numeric value of every later member.
    /// </summary>
    public enum AdmissibilityPackageType
    {
        /// <summary>
        /// NONE is member 0, so it is the value of any unset field of this type; it is the only
        /// member with no FSMSEnumValue.
        /// </summary>
        [Description("Select")]
        NONE,
        [FSMSEnumValue("BAG"),
        Description("Bag")]
        BAG,
        [FSMSEnumValue("BBL"),
        Description("Barrel")]
        BBL,
        [FSMSEnumValue("BSK"),
        Description("Basket or hamper")]
        BSK,
        [FSMSEnumValue("BOX"),
        Description("Box")]
        BOX,
        [FSMSEnumValue("BXT"),
        Description("Bucket")]
        BXT,
        [FSMSEnumValue("BDL"),
        Description("Bundle")]
        BDL,
        [FSMSEnumValue("CAG"),
        Description("Cage")]
        CAG,
        [FSMSEnumValue("CTN"),
        Description("Carton")]
        CTN,
        [FSMSEnumValue("CAS"),
        Description("Case")]
        CAS,
        [FSMSEnumValue("CHS"),
        Description("Chest")]
        CHS,
        [FSMSEnumValue("CNT"),
        Description("Container")]
        CNT,
        [FSMSEnumValue("CRT"),
        Description("Crate")]
        CRT,
        [FSMSEnumValue("CYL"),
        Description("Cylinder")]
        CYL,
        [FSMSEnumValue("DRM"),
        Description("Drum")]
        DRM, 
        [FSMSEnumValue("ENV"),
        Description("Envelope")]
        ENV,
        [FSMSEnumValue("PKG"),
        Description("Package")]
        PKG,
        /// <summary>
        /// PAL here means Pail (code "PAL"), and Pallet is PLT; in LTLPackaging the same name PAL
        /// means Pallet instead.
        /// </summary>
        [FSMSEnumValue("PAL"),
        Description("Pail")]
        PAL,
        [FSMSEnumValue("PLT"),
        Description("Pallet")]
        PLT,
        [FSMSEnumValue("PCL"),
        Description("Parcel")]
        PCL,
        [FSMSEnumValue("PCS"),
        Description("Pieces")]
        PCS,
        [FSMSEnumValue("REL"),
        Description("Reel")]
        REL,
        [FSMSEnumValue("ROL"),
        Description("Roll")]
        ROL,
        [FSMSEnumValue("SAK"),
        Description("Sack")]
        SAK,
        [FSMSEnumValue("SHW"),
        Description("Shrink Wrapped")]
        SHW,
        [FSMSEnumValue("SKD"),
        Description("Skid")]
        SKD,
        [FSMSEnumValue("TNK"),
        Description("Tank")]
        TNK,
        [FSMSEnumValue("TBN"),
        Description("Tote Bin")]
        TBN,
        [FSMSEnumValue("TBE"),
        Description("Tube")]
        TBE,
        [FSMSEnumValue("UNT"),
        Description("Unit")]
        UNT,
        /// <summary>
        /// BOX2 and BOX both name boxes but carry different codes ("BOX2" against "BOX") and texts,
        /// so one cannot stand in for the other.
        /// </summary>
        [FSMSEnumValue("BOX2"),
        Description("Other Packaging")]
        BOX2,
    }
}

/*
 * Lists package types for admissibility data. Each member other than NONE carries an FSMSEnumValue
 * code string and a Description label. NONE has only the label "Select" and no code, so it stands
 * for the unchosen state. Codes do not map one-to-one back to members, because Other reuses the
 * code of the BOX member.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    public enum AdmissibilityPackageType
    {
        /// <summary>
        /// Declared first, so it is the zero value and therefore the value an unset field of this
        /// type holds.
        /// </summary>
        [Description("Select")]
        NONE,
        /// <summary>
        /// Every member's name matches its code string except Other, and NONE has no code at all.
        /// </summary>
        [FSMSEnumValue("BAG")]
        [Description("Bag")]
        BAG,
        [FSMSEnumValue("BBL")]
        [Description("Barrel")]
        BBL,
        [FSMSEnumValue("BSK")]
        [Description("Basket or hamper")]
        BSK,
        [FSMSEnumValue("BOX")]
        [Description("Box")]
        BOX,
        [FSMSEnumValue("BXT")]
        [Description("Bucket")]
        BXT,
        [FSMSEnumValue("BDL")]
        [Description("Bundle")]
        BDL,
        [FSMSEnumValue("CAG")]
        [Description("Cage")]
        CAG,
        [FSMSEnumValue("CTN")]
        [Description("Carton")]
        CTN,
        /// <summary>
        /// Case has an FSMSEnumValue attribute, like its neighbours, so a code is attached to
        /// it.
        /// </summary>
        [FSMSEnumValue("CAS")]
        [Description("Case")]
        CAS,
        [FSMSEnumValue("CHS")]
        [Description("Chest")]
        CHS,
        [FSMSEnumValue("CNT")]
        [Description("Container")]
        CNT,
        [FSMSEnumValue("CRT")]
        [Description("Crate")]
        CRT,
        [FSMSEnumValue("CYL")]
        [Description("Cylinder")]
        CYL,
        [FSMSEnumValue("DRM")]
        [Description("Drum")]
        DRM,
        [FSMSEnumValue("ENV")]
        [Description("Envelope")]
        ENV,
        [FSMSEnumValue("PKG")]
        [Description("Package")]
        PKG,
        [FSMSEnumValue("PAL")]
        [Description("Pail")]
        PAL,
        [FSMSEnumValue("PLT")]
        [Description("Pallet")]
        PLT,
        [FSMSEnumValue("PCL")]
        [Description("Parcel")]
        PCL,
        [FSMSEnumValue("PCS")]
        [Description("Pieces")]
        PCS,
        [FSMSEnumValue("REL")]
        [Description("Reel")]
        REL,
        [FSMSEnumValue("ROL")]
        [Description("Roll")]
        ROL,
        [FSMSEnumValue("SAK")]
        [Description("Sack")]
        SAK,
        [FSMSEnumValue("SHW")]
        [Description("Shrink Wrapped")]
        SHW,
        [FSMSEnumValue("SKD")]
        [Description("Skid")]
        SKD,
        [FSMSEnumValue("TNK")]
        [Description("Tank")]
        TNK,
        [FSMSEnumValue("TBN")]
        [Description("Tote Bin")]
        TBN,
        [FSMSEnumValue("TBE")]
        [Description("Tube")]
        TBE,
        [FSMSEnumValue("UNT")]
        [Description("Unit")]
        UNT,
        /// <summary>
        /// Shares the code "BOX" with the BOX member, so both produce the same code, and a search
        /// from the code "BOX" back to a member cannot tell them apart; only their Description
        /// labels differ.
        /// </summary>
        [FSMSEnumValue("BOX")]
        [Description("Other Packaging")]
        Other,
        [FSMSEnumValue("DOC")]
        [Description("Documents")]
        DOC
    }
}

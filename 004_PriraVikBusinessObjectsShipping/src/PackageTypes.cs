using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Package types
    /// </summary>
    public enum PackageTypes
    {
        /// <summary>
        /// None of the values
        /// </summary>
        [DropDownDisplay("Select Package Type")][Description("None")]
        NONE=0,    
        /// <summary>
        /// 01 Customer
        /// </summary>
        [FSMSEnumValue("01")]
        [DropDownDisplay("1 - Your Packaging")]
        [Description("Your Packaging")]
        [WebServicesTranslation("YOUR_PACKAGING")]
        CustomerPackaging = 1,
        /// <summary>
        /// 02 Pak
        /// </summary>
        [FSMSEnumValue("02")]
        [DropDownDisplay("3 - PriraVik Pak")]
        [Description("PriraVik Pak")]
        [WebServicesTranslation("PRIRAVIK_PAK")]
        Pak = 2,
        /// <summary>
        /// 03 Box
        /// </summary>
        [FSMSEnumValue("03")]
        [DropDownDisplay("4 - PriraVik Box")]
        [Description("PriraVik Box")]
        [WebServicesTranslation("PRIRAVIK_BOX")]
        Box = 3,
        /// <summary>
        /// 04 Tube
        /// </summary>
        [FSMSEnumValue("04")]
        [DropDownDisplay("5 - PriraVik Tube")]
        [Description("PriraVik Tube")]
        [WebServicesTranslation("PRIRAVIK_TUBE")]
        Tube=4,
        /// <summary>
        /// 06 Envelope
        /// </summary>
        [FSMSEnumValue("06")]
        [DropDownDisplay("2 - PriraVik Envelope")]
        [Description("PriraVik Envelope")]
        [WebServicesTranslation("PRIRAVIK_ENVELOPE")]
        Envelope=6,
        /// <summary>
        /// 15 Ten kg box
        /// </summary>
        [FSMSEnumValue("15")]
        [DropDownDisplay("6 - PriraVik 10 KG Box")]
        [Description("PriraVik 10 KG Box")]
        [WebServicesTranslation("PRIRAVIK_10KG_BOX")]
        TenKgBox=15,
        /// <summary>
        /// 25 Twenty Five kg box
        /// </summary>
        [FSMSEnumValue("25")]
        [DropDownDisplay("7 - PriraVik 25 KG Box")]
        [Description("PriraVik 25 KG Box")]
        [WebServicesTranslation("PRIRAVIK_25KG_BOX")]
        TwentyFiveKgBox=25,
        /// <summary>
        /// 03 Small box
        /// </summary>
        [FSMSEnumValue("03")]
        [DropDownDisplay("8 - Small Box")]
        [Description("Small Box")]
        [WebServicesTranslation("PRIRAVIK_SMALL_BOX")]
        SmallBox=10,
        /// <summary>
        /// 03 Medium
        /// </summary>
        [FSMSEnumValue("03")]
        [DropDownDisplay("9 - Medium Box")]
        [Description("Medium Box")]
        [WebServicesTranslation("PRIRAVIK_MEDIUM_BOX")]
        MediumBox = 11,
        /// <summary>
        /// 03 Large
        /// </summary>
        [FSMSEnumValue("03")]
        [DropDownDisplay("10 - Large Box")]
        [Description("Large Box")]
        [WebServicesTranslation("PRIRAVIK_LARGE_BOX")]
        LargeBox = 12,
        /// <summary>
        /// 03 Extra Large
        /// </summary>
        [FSMSEnumValue("03")]
        [DropDownDisplay("11 - Extra-Large Box")]
        [Description("Extra-Large Box")]
        [WebServicesTranslation("PRIRAVIK_EXTRA_LARGE_BOX")]
        ExtraLargeBox = 13,

        // Added for the service availability rules (030), whose full package list names these.
        [Description("Other")]
        OTHER = 5,
        [Description("PriraVik 20 KG Box")]
        PRIRAVIK_BOX_20KG = 20,

        // Names that the Basic User Profile screen (060) uses.
        [FSMSEnumValue("01")]
        [DropDownDisplay("1 - Your Packaging")]
        [Description("Your Packaging")]
        [WebServicesTranslation("YOUR_PACKAGING")]
        YourPackaging = CustomerPackaging,
        [FSMSEnumValue("15")]
        [DropDownDisplay("6 - PriraVik 10 KG Box")]
        [Description("PriraVik 10 KG Box")]
        [WebServicesTranslation("PRIRAVIK_10KG_BOX")]
        PRIRAVIK_10KG_BOX = TenKgBox,

        // The stand-in package mode optimization (045) rates with when the shipment has none.
        [Description("Virtual Package")]
        VirtualPackage = 32,
        // Names that the rates screen (021) uses: NotSelected and Unspecified are no package chosen.
        [DropDownDisplay("Select Package Type")][Description("None")]
        NotSelected = NONE,
        OutsidePackaging = 34,
        [DropDownDisplay("Select Package Type")][Description("None")]
        Unspecified = NONE
    }
}

using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Stores ltl Packaging values.
    /// </summary>
    public enum LTLPackaging
    {
        /// <summary>
        /// Represent none representation.
        /// </summary>
        [Description("Select")]
        NONE = 0,

        /// <summary>
        /// Represent Value for PAL.
        /// </summary>
        [FSMSEnumValue("01")][Description("Pallet")]
        PAL = 1,

        /// <summary>
        /// Represent Value for SKD.
        /// </summary>
        [FSMSEnumValue("02")][Description("Skid")]
        SKD = 2,

        /// <summary>
        /// Represent Value for BAG.
        /// </summary>
        [FSMSEnumValue("03")][Description("Bag")]
        BAG = 3,

        /// <summary>
        /// Represent Value for BBL.
        /// </summary>
        [FSMSEnumValue("04")][Description("Barrel")]
        BBL = 4,
      
        /// <summary>
        /// Represent Value for BSK.
        /// </summary>
        [FSMSEnumValue("05")][Description("Basket")]
        BSK = 5,
        
        /// <summary>
        /// Represent Value for BOX.
        /// </summary>
        [FSMSEnumValue("06")][Description("Box")]
        BOX = 6,
        
        /// <summary>
        /// Represent Value for BXT.
        /// </summary>
        [FSMSEnumValue("07")][Description("Bucket")]
        BXT = 7,
       
        /// <summary>
        /// Represent Value for BDL.
        /// </summary>
        [FSMSEnumValue("08")][Description("Bundle")]
        BDL = 8,
      
        /// <summary>
        /// Represent Value for CTN.
        /// </summary>
        [FSMSEnumValue("09")][Description("Carton")]
        CTN = 9,
        
        /// <summary>
        /// Represent Value for CAS.
        /// </summary>
        [FSMSEnumValue("10")][Description("Case")]
        CAS = 10,
       
        /// <summary>
        /// Represent Value for CNT.
        /// </summary>
        [FSMSEnumValue("11")][Description("Container")]
        CNT = 11,
        
        /// <summary>
        /// Represent Value for CRT.
        /// </summary>
        [FSMSEnumValue("12")][Description("Crate")]
        CRT = 12,
        
        /// <summary>
        /// Represent Value for CYL.
        /// </summary>
        [FSMSEnumValue("13")][Description("Cylinder")]
        CYL = 13,
      
        /// <summary>
        /// Represent Value for DRM.
        /// </summary>
        [FSMSEnumValue("14")][Description("Drum")]
        DRM =14,
       
        /// <summary>
        /// Represent Value for ENV.
        /// </summary>
        [FSMSEnumValue("15")][Description("Envelope")]
        ENV =15,
        
        /// <summary>
        /// Represent Value for HAM.
        /// </summary>
        [FSMSEnumValue("16")][Description("Hamper")] 
        HAM =16,
      
        /// <summary>
        /// Represent Value for OTH.
        /// </summary>
        [FSMSEnumValue("17")][Description("Other")]
        OTH =17,
       
        /// <summary>
        /// Represent Value for PAI.
        /// </summary>
        [FSMSEnumValue("18")][Description("Pail")]
        PAI =18,
       
        /// <summary>
        /// Represent Value for PCS.
        /// </summary>
        [FSMSEnumValue("19")][Description("Piece")]
        PCS =19,
       
        /// <summary>
        /// Represent Value for REL.
        /// </summary>
        [FSMSEnumValue("20")][Description("Reel")]
        REL =20,
      
        /// <summary>
        /// Represent Value for ROL.
        /// </summary>
        [FSMSEnumValue("21")][Description("Roll")]
        ROL = 21,
       
        /// <summary>
        /// Represent Value for TNK.
        /// </summary>
        [FSMSEnumValue("22")][Description("Tank")]
        TNK =22,
       
        /// <summary>
        /// Represent Value for TBE.
        /// </summary>
        [FSMSEnumValue("23")][Description("Tube")]
        TBE =23,
        
        /// <summary>
        /// Represent Value for LOS.
        /// </summary>
        [FSMSEnumValue("24")][Description("Loose")]
        LOS =24,
        
        /// <summary>
        /// Represent Value for BOT.
        /// </summary>
        [FSMSEnumValue("25")][Description("Bottle")]
        BOT=25,
       
        /// <summary>
        /// Represent Value for CAN.
        /// </summary>
        [FSMSEnumValue("26")][Description("Can")]
        CAN=26,
        // Names that the rates screen (021) uses.
        PRIRAVIK_FREIGHT_BOX = 27,
        PackageLabel = 28,
        Rack = 29,
        [Description("Select")]
        Unspecified = NONE,
        YOUR_PACKAGING = 31
    }
}

/*
 * Hazardous-material special services, each with a two-letter PELVAVIOConversion code and a
 * Description. Values step by 10 from 50010 to 50110 but skip 50020 to 50040 and 50080, so they
 * cannot serve as a contiguous index.
 */
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    /// <summary>
    /// NONE has no PELVAVIOConversion attribute at all, so reading that attribute on it finds
    /// nothing.
    /// </summary>
    public enum HazardousSpecialServiceTypes
    {
        [Description("")]
        NONE = 0,
        /// <summary>
        /// Every member after NONE has a two-letter upper-case code, so a lookup by code only
        /// matches for these members.
        /// </summary>
        [PELVAVIOConversion("BB")]
        [Description("Biological Substance Cat. B")]
        PELVAVIO_BIOLOGICAL_SUBSTANCE_CAB_B = 50010,
        [PELVAVIOConversion("EQ")]
        [Description("Excepted Quantities")]
        PELVAVIO_EXPECTED_QUANTITIES = 50050,
        [PELVAVIOConversion("GM")]
        [Description("GMO")]
        PELVAVIO_GENETICALLY_MODIFIED_ORGANISMS = 50060,
        [PELVAVIOConversion("HZ")]
        [Description("HazMat")]
        PELVAVIO_HAZARDOUS_MATERIALS = 50070,
        [PELVAVIOConversion("LQ")]
        [Description("Limited Quantities")]
        PELVAVIO_LIMITED_QUANTITIES = 50090,
        [PELVAVIOConversion("LB")]
        [Description("Lithium Battery")]
        PELVAVIO_LITHIUM_BATTERY = 50100,
        [PELVAVIOConversion("XP")]
        [Description("Class 7, Radioactive material in Excepted packages")]
        PELVAVIO_CLASS_SEVEN = 50110
    }
}

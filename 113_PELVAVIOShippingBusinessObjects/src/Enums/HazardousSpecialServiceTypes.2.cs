using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    public enum HazardousSpecialServiceTypes
    {
        /// <summary>
        /// NONE carries no PELVAVIOConversion attribute, unlike every other member, so a code
        /// lookup for it finds no attribute. The other members convert to two-letter codes, e.g.
        /// 50100 gives "LB".
        /// </summary>
        [Description("")] NONE = 0,
        [PELVAVIOConversion("BB")]
        [Description("PELVAVIO Biological Substance Cab B")] PELVAVIO_BIOLOGICAL_SUBSTANCE_CAB_B = 50010,
        [PELVAVIOConversion("EQ")]
        [Description("PELVAVIO Excepted Quantities")] PELVAVIO_EXPECTED_QUANTITIES = 50050,
        [PELVAVIOConversion("GM")]
        [Description("PELVAVIO GMO")] PELVAVIO_GENETICALLY_MODIFIED_ORGANISMS = 50060,
        [PELVAVIOConversion("HZ")]
        [Description("PELVAVIO HazMat")] PELVAVIO_HAZARDOUS_MATERIALS = 50070,
        [PELVAVIOConversion("LQ")]
        [Description("PELVAVIO Limited Quantities")] PELVAVIO_LIMITED_QUANTITIES = 50090,
        [PELVAVIOConversion("LB")]
        [Description("PELVAVIO Lithium Battery")] PELVAVIO_LITHIUM_BATTERY = 50100,
        [PELVAVIOConversion("XP")]
        [Description("PELVAVIO Class 7, Radioactive material in Excepted packages")] PELVAVIO_CLASS_SEVEN = 50110,
    }
}

/*
 * Lists the optional services a shipment can carry, each pairing a number with a carrier code in
 * PELVAVIOConversion and display text in Description. Members are grouped by number range: one
 * priority value at 49000, a 50xxx block, a 60xxx block split into commented groups, and a
 * 700001–700023 time-definite block declared in the middle of the 60xxx members. A lookup that
 * walks members one by one meets them in declaration order, while Enum.GetValues returns them
 * sorted by value, so the two orders differ.
 */
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    /// <summary>
    /// Each member carries a carrier code in PELVAVIOConversion and a display text in Description.
    /// Numeric values are what get stored, so existing numbers must not be renumbered. Codes are
    /// not unique: "FC" appears twice, so a code-to-member lookup cannot tell those two apart.
    /// </summary>
    public enum SpecialServiceTypes
    {
        /// <summary>
        /// NONE is the zero default, so an unassigned SpecialServiceTypes field reads as NONE.
        /// </summary>
        [PELVAVIOConversion("")]
        NONE = 0,
        /// <summary>
        /// At 49000 this is the only member below the 50xxx block, so by value it sorts first after
        /// NONE.
        /// </summary>
        [PELVAVIOConversion("PR")]
        [Description("PELVAVIO Priority")]
        PELVAVIO_Priority = 49000,
        /// <summary>
        /// The 50xxx block mostly steps by 10 from 50010, but no member holds 50030, so the value
        /// after Cash On Delivery is 50040.
        /// </summary>
        [PELVAVIOConversion("BB")]
        [Description("PELVAVIO Biological Substance Cab B")]
        PELVAVIO_BIOLOGICAL_SUBSTANCE_CAB_B = 50010,
        [PELVAVIOConversion("CO")]
        [Description("PELVAVIO Cash On Delivery")]
        PELVAVIO_COD = 50020,
        [PELVAVIOConversion("DI")]
        [Description("PELVAVIO Dry Ice")]
        PELVAVIO_DRY_ICE = 50040,
        [PELVAVIOConversion("EQ")]
        [Description("PELVAVIO Excepted Quantities")]
        PELVAVIO_EXPECTED_QUANTITIES = 50050,
        [PELVAVIOConversion("GM")]
        [Description("PELVAVIO GMO")]
        PELVAVIO_GENETICALLY_MODIFIED_ORGANISMS = 50060,
        [PELVAVIOConversion("HZ")]
        [Description("PELVAVIO HazMat")]
        PELVAVIO_HAZARDOUS_MATERIALS = 50070,
        [PELVAVIOConversion("IN")]
        [Description("PELVAVIO Insurance")]
        PELVAVIO_INSURANCE = 50080,
        [PELVAVIOConversion("LQ")]
        [Description("PELVAVIO Limited Quantities")]
        PELVAVIO_LIMITED_QUANTITIES = 50090,
        [PELVAVIOConversion("LB")]
        [Description("PELVAVIO Lithium Battery")]
        PELVAVIO_LITHIUM_BATTERY = 50100,
        [PELVAVIOConversion("XP")]
        [Description("PELVAVIO Class 7, Radioactive material in Excepted packages")]
        PELVAVIO_CLASS_SEVEN = 50110,
        /// <summary>
        /// 50115 sits between 50110 and 50120 and is the one value in this block off the step of
        /// 10, so it still sorts between its neighbours.
        /// </summary>
        [PELVAVIOConversion("SA")]
        [Description("PELVAVIO SATURDAY DELIVERY")]
        PELVAVIO_SATURDAY_DELIVERY = 50115,
        /// <summary>
        /// Codes SY, SYS and SYD (further down) share a prefix, so only a whole-string comparison
        /// tells them apart; a StartsWith match on SY would hit all three.
        /// </summary>
        [PELVAVIOConversion("SY")]
        [Description("PELVAVIO System")]
        PELVAVIO_SYSTEM = 50120,
        [PELVAVIOConversion("SYS")]
        [Description("PELVAVIO System Network Delivery")]
        PELVAVIO_SYSTEM_NETWORK_DELIVERY = 50130,
        /// <summary>
        /// Three-letter codes such as ESP mix with two-letter ones, so non-empty codes in this enum
        /// are two or three characters long.
        /// </summary>
        [PELVAVIOConversion("ESP")]
        [Description("PELVAVIO Enhanced Security Program")]
        PELVAVIO_ENHANCED_SECURITY_PROGRAM = 50140,
        [PELVAVIOConversion("CL")]
        [Description("PELVAVIO Consolidated Clearance")]
        PELVAVIO_CONSOLIDATED_CLEARANCE = 50150,
        /// <summary>
        /// The 60xxx numbers start unevenly (60169, 60172, 60182, 60192) and settle into steps of
        /// 10 only from 60205.
        /// </summary>
        [PELVAVIOConversion("SL")]
        [Description("PELVAVIO ATR DOCUMENTATION")]
        PELVAVIO_ATR_DOCUMENTATION = 60169,
        [PELVAVIOConversion("MRN")]
        [Description("PELVAVIO REPLACEMENT T1 DOCUMENT")]
        PELVAVIO_REPLACEMENT_T1_DOCUMENT = 60172,
        /// <summary>
        /// Shares code "FC" with PELVAVIO_FORMAL_CLEARANCE below; a code-to-enum search returns
        /// whichever member it reaches first.
        /// </summary>
        [PELVAVIOConversion("FC")]
        [Description("PELVAVIO TEMPORARY EXPORT")]
        PELVAVIO_TEMPORARY_EXPORT = 60182,
        [PELVAVIOConversion("EL")]
        [Description("PELVAVIO ENHANCED LIABILITY")]
        PELVAVIO_ENHANCED_LIABILITY = 60192,

        //RETURNS
        [PELVAVIOConversion("RT")]
        [Description("PELVAVIO Return Shipment")]
        PELVAVIO_RETURN_SHIPMENT = 60205,
        /// <summary>
        /// Prearranged Delivery (60215) closes the RETURNS group. The numbering picks up again at
        /// 60255 with the consolidated services, which are declared after the time-definite block.
        /// </summary>
        [PELVAVIOConversion("AH")]
        [Description("PELVAVIO Prearranged Delivery")]
        PELVAVIO_PREARRANGED_DELIVERY = 60215,

        //TIME DEFINITE
        [PELVAVIOConversion("01")]
        [Description("PELVAVIO Delivery By 01h")]
        PELVAVIO_DELIVERY_BY_1AM = 700001,
        /// <summary>
        /// Time-definite members follow one rule: value = 700000 + hour, and code = the hour as two
        /// digits. For example, DELIVERY_BY_2AM is 700002 with code "02". Their values exceed every
        /// other member, so they sort last by value even though they are declared here.
        /// </summary>
        [PELVAVIOConversion("02")]
        [Description("PELVAVIO Delivery By 02h")]
        PELVAVIO_DELIVERY_BY_2AM = 700002,
        [PELVAVIOConversion("03")]
        [Description("PELVAVIO Delivery By 03h")]
        PELVAVIO_DELIVERY_BY_3AM = 700003,
        [PELVAVIOConversion("04")]
        [Description("PELVAVIO Delivery By 04h")]
        PELVAVIO_DELIVERY_BY_4AM = 700004,
        [PELVAVIOConversion("05")]
        [Description("PELVAVIO Delivery By 05h")]
        PELVAVIO_DELIVERY_BY_5AM = 700005,
        [PELVAVIOConversion("06")]
        [Description("PELVAVIO DELIVERY BY 06h")]
        PELVAVIO_DELIVERY_BY_6AM = 700006,
        [PELVAVIOConversion("07")]
        [Description("PELVAVIO Delivery By 07h")]
        PELVAVIO_DELIVERY_BY_7AM = 700007,
        [PELVAVIOConversion("08")]
        [Description("PELVAVIO Delivery By 08h")]
        PELVAVIO_DELIVERY_BY_8AM = 700008,
        [PELVAVIOConversion("09")]
        [Description("PELVAVIO Delivery By 09h")]
        PELVAVIO_DELIVERY_BY_9AM = 700009,
        [PELVAVIOConversion("10")]
        [Description("PELVAVIO Delivery By 10h")]
        PELVAVIO_DELIVERY_BY_10AM = 700010,
        [PELVAVIOConversion("11")]
        [Description("PELVAVIO Delivery By 11h")]
        PELVAVIO_DELIVERY_BY_11AM = 700011,
        /// <summary>
        /// Noon is 12PM = 700012 with code "12". From here the names switch from AM to PM, while
        /// the codes keep counting in 24-hour form.
        /// </summary>
        [PELVAVIOConversion("12")]
        [Description("PELVAVIO Delivery By 12h")]
        PELVAVIO_DELIVERY_BY_12PM = 700012,
        /// <summary>
        /// The name uses 12-hour time, but the code and value use 24-hour time: 1PM is hour 13,
        /// giving 700013 and "13".
        /// </summary>
        [PELVAVIOConversion("13")]
        [Description("PELVAVIO Delivery By 13h")]
        PELVAVIO_DELIVERY_BY_1PM = 700013,
        [PELVAVIOConversion("14")]
        [Description("PELVAVIO DELIVERY BY 14h")]
        PELVAVIO_DELIVERY_BY_2PM = 700014,
        [PELVAVIOConversion("15")]
        [Description("PELVAVIO Delivery By 15h")]
        PELVAVIO_DELIVERY_BY_3PM = 700015,
        [PELVAVIOConversion("16")]
        [Description("PELVAVIO Delivery By 16h")]
        PELVAVIO_DELIVERY_BY_4PM = 700016,
        [PELVAVIOConversion("17")]
        [Description("PELVAVIO Delivery By 17h")]
        PELVAVIO_DELIVERY_BY_5PM = 700017,
        [PELVAVIOConversion("18")]
        [Description("PELVAVIO Delivery By 18h")]
        PELVAVIO_DELIVERY_BY_6PM = 700018,
        [PELVAVIOConversion("19")]
        [Description("PELVAVIO Delivery By 19h")]
        PELVAVIO_DELIVERY_BY_7PM = 700019,
        [PELVAVIOConversion("20")]
        [Description("PELVAVIO Delivery By 20h")]
        PELVAVIO_DELIVERY_BY_8PM = 700020,
        [PELVAVIOConversion("21")]
        [Description("PELVAVIO DELIVERY BY 21h")]
        PELVAVIO_DELIVERY_BY_9PM = 700021,
        [PELVAVIOConversion("22")]
        [Description("PELVAVIO Delivery By 22h")]
        PELVAVIO_DELIVERY_BY_10PM = 700022,
        /// <summary>
        /// The block ends at hour 23; no member has code "00" or "24".
        /// </summary>
        [PELVAVIOConversion("23")]
        [Description("PELVAVIO Delivery By 23h")]
        PELVAVIO_DELIVERY_BY_11PM = 700023,

        //CONSOLIDATED SERVICES
        [PELVAVIOConversion("SP")]
        [Description("PELVAVIO Saturday Pickup")]
        PELVAVIO_SATURDAY_PICKUP = 60255,
        /// <summary>
        /// CONSOLIDATED SERVICES run upward from 60255 in steps of 10. By value they come right
        /// after the RETURNS group at 60215, even though the time block sits between them in the
        /// source.
        /// </summary>
        [PELVAVIOConversion("BC")]
        [Description("PELVAVIO Business 2 Consumer")]
        PELVAVIO_BUSINESS_TO_CUSTOMER = 60265,
        [PELVAVIOConversion("TO")]
        [Description("PELVAVIO PERSONAL DELIVERY")]
        PELVAVIO_PERSONAL_DELIVERY = 60275,
        [PELVAVIOConversion("SCO")]
        [Description("PELVAVIO COLLECTION BY CUSTOMER")]
        PELVAVIO_COLLECTION_BY_CUSTOMER = 60285,
        [PELVAVIOConversion("SE")]
        [Description("PELVAVIO SELF BROUGHT TO DEPOT")]
        PELVAVIO_SELF_BROUGHT_TO_DEPOT = 60295,
        [PELVAVIOConversion("LP")]
        [Description("PELVAVIO LATE PICKUP")]
        PELVAVIO_LATE_PICKUP = 60305,
        [PELVAVIOConversion("HE")]
        [Description("PELVAVIO HOSPITAL EXPRESS")]
        PELVAVIO_HOSPITAL_EXPRESS = 60315,
        [PELVAVIOConversion("TEM")]
        [Description("PELVAVIO TEMPERATURE CONTROLLED")]
        PELVAVIO_TEMPERATURE_CONTROLLED = 60325,
        /// <summary>
        /// The step skips 60335, so Preferential Delivery follows Temperature Controlled (60325) at
        /// 60345.
        /// </summary>
        [PELVAVIOConversion("BZ")]
        [Description("PELVAVIO PREFERENTIAL DELIVERY")]
        PELVAVIO_PREFERENTIAL_DELIVERY = 60345,
        [PELVAVIOConversion("PL")]
        [Description("PELVAVIO PACKING LIST")]
        PELVAVIO_PACKING_LIST = 60355,
        /// <summary>
        /// No member holds 60365, so No Delivery Neighbor is 60375, following Packing List at
        /// 60355.
        /// </summary>
        [PELVAVIOConversion("NDN")]
        [Description("PELVAVIO NO DELIVERY NEIGHBOR")]
        PELVAVIO_NO_DELIVERY_NEIGHBOR = 60375,
        [PELVAVIOConversion("HP")]
        [Description("PELVAVIO HELD TO PICKUP (HP)")]
        PELVAVIO_HELD_TO_PICKUP = 60385,
        [PELVAVIOConversion("PP")]
        [Description("PELVAVIO PRE-PAID (HP)")]
        PELVAVIO_PRE_PAID = 60395,
        [PELVAVIOConversion("OP2")]
        [Description("PELVAVIO OP2")]
        PELVAVIO_OP2 = 60405,
        /// <summary>
        /// PD at 60415 is the last consolidated service; ADDITIONAL SERVICES continue at 60425 with
        /// no gap.
        /// </summary>
        [PELVAVIOConversion("PD")]
        [Description("Proof of Delivery")]
        PELVAVIO_POD = 60415,

        //ADDITIONAL SERVICES
        [PELVAVIOConversion("LGG")]
        [Description("PELVAVIO LGG")]
        PELVAVIO_LGG = 60425,
        /// <summary>
        /// Several additional services reuse their code as both the name suffix and the description
        /// text, for example LHR in PELVAVIO_LHR and "PELVAVIO LHR".
        /// </summary>
        [PELVAVIOConversion("LHR")]
        [Description("PELVAVIO LHR")]
        PELVAVIO_LHR = 60435,
        [PELVAVIOConversion("QAR")]
        [Description("PELVAVIO QAR")]
        PELVAVIO_QAR = 60445,
        [PELVAVIOConversion("SYD")]
        [Description("PELVAVIO SYD")]
        PELVAVIO_SYD = 60455,
        [PELVAVIOConversion("AMS")]
        [Description("PELVAVIO AMS")]
        PELVAVIO_AMS = 60465,
        [PELVAVIOConversion("SH")]
        [Description("PELVAVIO SPECIAL HANDLING")]
        PELVAVIO_SPECIAL_HANDLING = 60475,
        [PELVAVIOConversion("CTN")]
        [Description("PELVAVIO CLINICAL TRIALS NETWORK")]
        PELVAVIO_CLINICAL_TRIALS_NETWORK = 60485,
        /// <summary>
        /// This is the second member with code "FC", shared with PELVAVIO_TEMPORARY_EXPORT.
        /// </summary>
        [PELVAVIOConversion("FC")]
        [Description("PELVAVIO FORMAL CLEARANCE")]
        PELVAVIO_FORMAL_CLEARANCE = 60495,
        /// <summary>
        /// FRL at 60505 ends ADDITIONAL SERVICES; REEFER LEVELS follow at 60515 and 60525.
        /// </summary>
        [PELVAVIOConversion("FRL")]
        [Description("PELVAVIO FISCAL REP LGG")]
        PELVAVIO_FISCAL_REP_LGG = 60505,

        //REEFER LEVELS
        [PELVAVIOConversion("CAM")]
        [Description("PELVAVIO CONTROLLED")]
        PELVAVIO_CAM = 60515,
        [PELVAVIOConversion("CHD")]
        [Description("PELVAVIO CHILLED")]
        PELVAVIO_CHD = 60525,

        //RALRINIA
        [PELVAVIOConversion("SW1")]
        [Description("PELVAVIO SAMETIME SWAP LEG1")]
        PELVAVIO_SAMETIME_SWAP_LEG1 = 60535,
        /// <summary>
        /// The last group keeps the step of 10, from 60535 to 60595.
        /// </summary>
        [PELVAVIOConversion("VIC")]
        [Description("PELVAVIO RESUABLE VIC PACKAGING")]
        PELVAVIO_RESUABLE_VIC_PACKAGING = 60545,
        [PELVAVIOConversion("DZ3")]
        [Description("PELVAVIO DZ3")]
        PELVAVIO_DZ3 = 60555,
        [PELVAVIOConversion("KG2")]
        [Description("PELVAVIO KG2")]
        PELVAVIO_KG2 = 60565,
        [PELVAVIOConversion("QKL")]
        [Description("PELVAVIO QKL")]
        PELVAVIO_QKL = 60575,
        [PELVAVIOConversion("DTA")]
        [Description("PELVAVIO DTA")]
        PELVAVIO_DTA = 60585,
        /// <summary>
        /// At 60595, CGN is the highest 60xxx value but still below 700001, so by value it sorts
        /// just before the time-definite members. It has no trailing comma, so a member appended
        /// after it needs one added here.
        /// </summary>
        [PELVAVIOConversion("CGN")]
        [Description("PELVAVIO CGN")]
        PELVAVIO_CGN = 60595
    }
}

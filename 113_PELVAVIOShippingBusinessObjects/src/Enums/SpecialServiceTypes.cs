/*
 * Maps each special service a shipment can carry to a short code string through PELVAVIOConversion
 * and to readable text through Description. The integer value identifies the service in code,
 * while the code string and the text are read from the member's attributes. Members are grouped by
 * value block rather than declared in numeric order, and three members at the end carry no
 * attributes at all.
 */
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
		/// <summary>
		/// The underlying type is int, and every value fits; the largest is 700027.
		/// </summary>
		public enum SpecialServiceTypes 
		{
			/// <summary>
			/// NONE is 0, so any unset field of this type holds it; it has a conversion code with
			/// no characters and no Description.
			/// </summary>
			[PELVAVIOConversion("")]
			NONE = 0,
			/// <summary>
			/// Values are not contiguous: 49000, then a 50010 to 50150 block stepping mostly by ten
			/// with 50115 between, then 60169 upward, then a 700000 block. C# accepts a repeated
			/// value without warning and makes the two names equal, so check that a new value is
			/// unused.
			/// </summary>
			[PELVAVIOConversion("PR")]
			[Description("Priority")]
			PELVAVIO_Priority = 49000,
			/// <summary>
			/// Codes run two or three characters (BB, SYS, MRN), so code that parses them cannot
			/// assume a fixed width.
			/// </summary>
			[PELVAVIOConversion("BB")]
			[Description("Biological Substance Cat. B")]
			PELVAVIO_BIOLOGICAL_SUBSTANCE_CAB_B = 50010,
			[PELVAVIOConversion("CO")]
			[Description("Cash On Delivery")]
			PELVAVIO_COD = 50020,
			/// <summary>
			/// DryIceHazardous at the end of the enum has this same value, 50040, so the two
			/// compare equal and Enum.ToString may return either name; both carry DI and Dry Ice,
			/// so their attribute reads agree.
			/// </summary>
			[PELVAVIOConversion("DI")]
			[Description("Dry Ice")]
			PELVAVIO_DRY_ICE = 50040,
			[PELVAVIOConversion("EQ")]
			[Description("Excepted Quantities")]
			PELVAVIO_EXPECTED_QUANTITIES = 50050,
			[PELVAVIOConversion("GM")]
			[Description("GMO")]
			PELVAVIO_GENETICALLY_MODIFIED_ORGANISMS = 50060,
			[PELVAVIOConversion("HZ")]
			[Description("Hazardous Materials")]
			PELVAVIO_HAZARDOUS_MATERIALS = 50070,
			[PELVAVIOConversion("IN")]
			[Description("Insurance")]
			PELVAVIO_INSURANCE = 50080,
			[PELVAVIOConversion("LQ")]
			[Description("Limited Quantities")]
			PELVAVIO_LIMITED_QUANTITIES = 50090,
			[PELVAVIOConversion("LB")]
			[Description("Lithium Battery")]
			PELVAVIO_LITHIUM_BATTERY = 50100,
			[PELVAVIOConversion("XP")]
			[Description("Class 7, Radioactive material in Excepted packages")]
			PELVAVIO_CLASS_SEVEN = 50110,
			[PELVAVIOConversion("SA")]
			[Description("SATURDAY DELIVERY")]
			PELVAVIO_SATURDAY_DELIVERY = 50115,
			[PELVAVIOConversion("SY")]
			[Description("System")]
			PELVAVIO_SYSTEM = 50120,
			/// <summary>
			/// SY and SYS differ only by a final character, so codes must be compared whole; a
			/// prefix test on SY would match both.
			/// </summary>
			[PELVAVIOConversion("SYS")]
			[Description("System Network Delivery")]
			PELVAVIO_SYSTEM_NETWORK_DELIVERY = 50130,
			[PELVAVIOConversion("ESP")]
			[Description("Enhanced Security Program")]
			PELVAVIO_ENHANCED_SECURITY_PROGRAM = 50140,
			[PELVAVIOConversion("CL")]
			[Description("Consolidated Clearance")]
			PELVAVIO_CONSOLIDATED_CLEARANCE = 50150,
			[PELVAVIOConversion("SL")]
			[Description("ATR DOCUMENTATION")]
			PELVAVIO_ATR_DOCUMENTATION = 60169,
			[PELVAVIOConversion("MRN")]
			[Description("REPLACEMENT T1 DOCUMENT")]
			PELVAVIO_REPLACEMENT_T1_DOCUMENT = 60172,
			/// <summary>
			/// FC is also the code of PELVAVIO_FORMAL_CLEARANCE, so both members convert to FC, and
			/// FC alone cannot say which of the two it came from.
			/// </summary>
			[PELVAVIOConversion("FC")]
			[Description("TEMPORARY EXPORT")]
			PELVAVIO_TEMPORARY_EXPORT = 60182,
			[PELVAVIOConversion("EL")]
			[Description("ENHANCED LIABILITY")]
			PELVAVIO_ENHANCED_LIABILITY = 60192,
			[PELVAVIOConversion("RT")]
			[Description("Return Shipment")]
			PELVAVIO_RETURN_SHIPMENT = 60205,
			[PELVAVIOConversion("AH")]
			[Description("Prearranged Delivery")]
			PELVAVIO_PREARRANGED_DELIVERY = 60215,
			/// <summary>
			/// In this block the value is 700000 plus the hour, and the code is that hour as two
			/// digits on a 24-hour clock. For example, 700001 converts to "01" and
			/// PELVAVIO_DELIVERY_BY_2PM (700014) converts to "14". The leading zero means these
			/// codes must stay strings.
			/// </summary>
			[PELVAVIOConversion("01")]
			[Description("Delivery By 01h")]
			PELVAVIO_DELIVERY_BY_1AM = 700001,
			[PELVAVIOConversion("02")]
			[Description("Delivery By 02h")]
			PELVAVIO_DELIVERY_BY_2AM = 700002,
			[PELVAVIOConversion("03")]
			[Description("Delivery By 03h")]
			PELVAVIO_DELIVERY_BY_3AM = 700003,
			[PELVAVIOConversion("04")]
			[Description("Delivery By 04h")]
			PELVAVIO_DELIVERY_BY_4AM = 700004,
			[PELVAVIOConversion("05")]
			[Description("Delivery By 05h")]
			PELVAVIO_DELIVERY_BY_5AM = 700005,
			[PELVAVIOConversion("06")]
			[Description("DELIVERY BY 06h")]
			PELVAVIO_DELIVERY_BY_6AM = 700006,
			[PELVAVIOConversion("07")]
			[Description("Delivery By 07h")]
			PELVAVIO_DELIVERY_BY_7AM = 700007,
			[PELVAVIOConversion("08")]
			[Description("Delivery By 08h")]
			PELVAVIO_DELIVERY_BY_8AM = 700008,
			[PELVAVIOConversion("09")]
			[Description("Delivery By 09h")]
			PELVAVIO_DELIVERY_BY_9AM = 700009,
			[PELVAVIOConversion("10")]
			[Description("Delivery By 10h")]
			PELVAVIO_DELIVERY_BY_10AM = 700010,
			[PELVAVIOConversion("11")]
			[Description("Delivery By 11h")]
			PELVAVIO_DELIVERY_BY_11AM = 700011,
			/// <summary>
			/// Noon is 700012 and converts to 12. From the next member the name switches to PM
			/// while the code keeps counting on a 24-hour clock, so 700013 is 1PM and converts to
			/// 13.
			/// </summary>
			[PELVAVIOConversion("12")]
			[Description("Delivery By 12h")]
			PELVAVIO_DELIVERY_BY_12PM = 700012,
			[PELVAVIOConversion("13")]
			[Description("Delivery By 13h")]
			PELVAVIO_DELIVERY_BY_1PM = 700013,
			[PELVAVIOConversion("14")]
			[Description("DELIVERY BY 14h")]
			PELVAVIO_DELIVERY_BY_2PM = 700014,
			[PELVAVIOConversion("15")]
			[Description("Delivery By 15h")]
			PELVAVIO_DELIVERY_BY_3PM = 700015,
			[PELVAVIOConversion("16")]
			[Description("Delivery By 16h")]
			PELVAVIO_DELIVERY_BY_4PM = 700016,
			[PELVAVIOConversion("17")]
			[Description("Delivery By 17h")]
			PELVAVIO_DELIVERY_BY_5PM = 700017,
			[PELVAVIOConversion("18")]
			[Description("Delivery By 18h")]
			PELVAVIO_DELIVERY_BY_6PM = 700018,
			[PELVAVIOConversion("19")]
			[Description("Delivery By 19h")]
			PELVAVIO_DELIVERY_BY_7PM = 700019,
			[PELVAVIOConversion("20")]
			[Description("Delivery By 20h")]
			PELVAVIO_DELIVERY_BY_8PM = 700020,
			[PELVAVIOConversion("21")]
			[Description("DELIVERY BY 21h")]
			PELVAVIO_DELIVERY_BY_9PM = 700021,
			[PELVAVIOConversion("22")]
			[Description("Delivery By 22h")]
			PELVAVIO_DELIVERY_BY_10PM = 700022,
			/// <summary>
			/// The hour block ends at 23; no member here stands for hour 0 or 24.
			/// </summary>
			[PELVAVIOConversion("23")]
			[Description("Delivery By 23h")]
			PELVAVIO_DELIVERY_BY_11PM = 700023,
			/// <summary>
			/// Declaration returns to the 60000 range here. Enum.GetValues sorts by value, so it
			/// lists the hour block after PELVAVIO_CGN rather than between these members.
			/// </summary>
			[PELVAVIOConversion("SP")]
			[Description("Saturday Pickup")]
			PELVAVIO_SATURDAY_PICKUP = 60255,
			[PELVAVIOConversion("BC")]
			[Description("Business 2 Consumer")]
			PELVAVIO_BUSINESS_TO_CUSTOMER = 60265,
			[PELVAVIOConversion("TO")]
			[Description("PERSONAL DELIVERY")]
			PELVAVIO_PERSONAL_DELIVERY = 60275,
			[PELVAVIOConversion("SCO")]
			[Description("COLLECTION BY CUSTOMER")]
			PELVAVIO_COLLECTION_BY_CUSTOMER = 60285,
			[PELVAVIOConversion("SE")]
			[Description("SELF BROUGHT TO DEPOT")]
			PELVAVIO_SELF_BROUGHT_TO_DEPOT = 60295,
			[PELVAVIOConversion("LP")]
			[Description("LATE PICKUP")]
			PELVAVIO_LATE_PICKUP = 60305,
			[PELVAVIOConversion("HE")]
			[Description("HOSPITAL EXPRESS")]
			PELVAVIO_HOSPITAL_EXPRESS = 60315,
			[PELVAVIOConversion("TEM")]
			[Description("TEMPERATURE CONTROLLED")]
			PELVAVIO_TEMPERATURE_CONTROLLED = 60325,
			[PELVAVIOConversion("BZ")]
			[Description("PREFERENTIAL DELIVERY")]
			PELVAVIO_PREFERENTIAL_DELIVERY = 60345,
			[PELVAVIOConversion("PL")]
			[Description("PACKING LIST")]
			PELVAVIO_PACKING_LIST = 60355,
			[PELVAVIOConversion("NDN")]
			[Description("NO DELIVERY NEIGHBOR")]
			PELVAVIO_NO_DELIVERY_NEIGHBOR = 60375,
			[PELVAVIOConversion("HP")]
			[Description("HELD TO PICKUP (HP)")]
			PELVAVIO_HELD_TO_PICKUP = 60385,
			[PELVAVIOConversion("PP")]
			[Description("PRE-PAID (HP)")]
			PELVAVIO_PRE_PAID = 60395,
			[PELVAVIOConversion("OP2")]
			[Description("OP2")]
			PELVAVIO_OP2 = 60405,
			[PELVAVIOConversion("PD")]
			[Description("Proof of Delivery")]
			PELVAVIO_POD = 60415,
			[PELVAVIOConversion("LGG")]
			[Description("LGG")]
			PELVAVIO_LGG = 60425,
			[PELVAVIOConversion("LHR")]
			[Description("LHR")]
			PELVAVIO_LHR = 60435,
			[PELVAVIOConversion("QAR")]
			[Description("QAR")]
			PELVAVIO_QAR = 60445,
			[PELVAVIOConversion("SYD")]
			[Description("SYD")]
			PELVAVIO_SYD = 60455,
			[PELVAVIOConversion("AMS")]
			[Description("AMS")]
			PELVAVIO_AMS = 60465,
			[PELVAVIOConversion("SH")]
			[Description("SPECIAL HANDLING")]
			PELVAVIO_SPECIAL_HANDLING = 60475,
			[PELVAVIOConversion("CTN")]
			[Description("CLINICAL TRIALS NETWORK")]
			PELVAVIO_CLINICAL_TRIALS_NETWORK = 60485,
			/// <summary>
			/// Shares FC with PELVAVIO_TEMPORARY_EXPORT above.
			/// </summary>
			[PELVAVIOConversion("FC")]
			[Description("FORMAL CLEARANCE")]
			PELVAVIO_FORMAL_CLEARANCE = 60495,
			[PELVAVIOConversion("FRL")]
			[Description("FISCAL REP LGG")]
			PELVAVIO_FISCAL_REP_LGG = 60505,
			[PELVAVIOConversion("CAM")]
			[Description("CONTROLLED")]
			PELVAVIO_CAM = 60515,
			[PELVAVIOConversion("CHD")]
			[Description("CHILLED")]
			PELVAVIO_CHD = 60525,
			[PELVAVIOConversion("SW1")]
			[Description("SAMETIME SWAP LEG1")]
			PELVAVIO_SAMETIME_SWAP_LEG1 = 60535,
			[PELVAVIOConversion("VIC")]
			[Description("RESUABLE VIC PACKAGING")]
			PELVAVIO_RESUABLE_VIC_PACKAGING = 60545,
			[PELVAVIOConversion("DZ3")]
			[Description("DZ3")]
			PELVAVIO_DZ3 = 60555,
			[PELVAVIOConversion("KG2")]
			[Description("KG2")]
			PELVAVIO_KG2 = 60565,
			[PELVAVIOConversion("QKL")]
			[Description("QKL")]
			PELVAVIO_QKL = 60575,
			[PELVAVIOConversion("DTA")]
			[Description("DTA")]
			PELVAVIO_DTA = 60585,
			[PELVAVIOConversion("CGN")]
			[Description("CGN")]
			PELVAVIO_CGN = 60595,
			// Names 052's screens use.
			[PELVAVIOConversion("DI")]
			[Description("Dry Ice")]
			DryIceHazardous = PELVAVIO_DRY_ICE,
			/// <summary>
			/// RalriNia, TransShipment and PayPalExpressCheckout have neither attribute, so
			/// conversion and description lookups find nothing on them; their 7000xx values follow
			/// the hour block but are not hours.
			/// </summary>
			RalriNia = 700025,
			TransShipment = 700026,
			PayPalExpressCheckout = 700027
		}

}

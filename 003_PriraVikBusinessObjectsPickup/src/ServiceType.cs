/*
 * Names the services a pickup can be tied to, each with a Description text and a drop-down text.
 * Every value is set by hand: NONE is 0 and so the default, AllServices is 999, and 54 services
 * run without gaps from 1000 to 1053. Because the numbers are explicit, moving members around
 * changes no value. A stored int only maps back to a named member if it is one of these numbers;
 * (ServiceType)5, for example, gives an unnamed value for which Enum.IsDefined returns false.
 */
using PriraVik.BusinessObjects.Shipping;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Pickup
{
    public enum ServiceType
    {
        /// <summary>
        /// NONE is the only member whose two texts differ: its Description is "None" but its
        /// drop-down text is "Select Service Type", so the label depends on which attribute is
        /// read.
        /// </summary>
        [Description("None")]
        [DropDownDisplay("Select Service Type")]
        NONE = 0,
        /// <summary>
        /// At 999, AllServices sits just below the block of single services. A range test of 1000
        /// to 1053 therefore picks out one service and leaves out both NONE and AllServices; for
        /// 999, the test 999 &gt;= 1000 fails.
        /// </summary>
        [Description("All Services")]
        [DropDownDisplay("All Services")]
        AllServices = 999,

        /// <summary>
        /// From here to 1053 each service has its own number. A new service given a number that is
        /// already in use would become an alias of that member rather than a separate value.
        /// </summary>
        [Description("Europe First International Priority")]
        [DropDownDisplay("Europe First International Priority")]
        EUROPE_FIRST_INTERNATIONAL_PRIORITY = 1000,

        /// <summary>
        /// Members from 1001 to 1034 are ordered by name, and so are those from 1035 to 1053.
        /// Placing a new member by name therefore still means picking an unused number by hand,
        /// because its position sets no value.
        /// </summary>
        [Description("PriraVik 1 Day Freight")]
        [DropDownDisplay("PriraVik 1 Day Freight")]
        PRIRAVIK_1_DAY_FREIGHT = 1001,

        [Description("PriraVik 2 Day")]
        [DropDownDisplay("PriraVik 2 Day")]
        PRIRAVIK_2_DAY = 1002,

        [Description("PriraVik 2 Day AM")]
        [DropDownDisplay("PriraVik 2 Day AM")]
        PRIRAVIK_2_DAY_AM = 1003,

        [Description("PriraVik 2 Day Freight")]
        [DropDownDisplay("PriraVik 2 Day Freight")]
        PRIRAVIK_2_DAY_FREIGHT = 1004,

        [Description("PriraVik 3 Day Freight")]
        [DropDownDisplay("PriraVik 3 Day Freight")]
        PRIRAVIK_3_DAY_FREIGHT = 1005,

        [Description("PriraVik Cargo Airport to Airport")]
        [DropDownDisplay("PriraVik Cargo Airport to Airport")]
        PRIRAVIK_CARGO_AIRPORT_TO_AIRPORT = 1006,

        [Description("PriraVik Cargo Freight Forwarding")]
        [DropDownDisplay("PriraVik Cargo Freight Forwarding")]
        PRIRAVIK_CARGO_FREIGHT_FORWARDING = 1007,

        [Description("PriraVik Cargo International Express Freight")]
        [DropDownDisplay("PriraVik Cargo International Express Freight")]
        PRIRAVIK_CARGO_INTERNATIONAL_EXPRESS_FREIGHT = 1008,

        [Description("PriraVik Cargo International Premium")]
        [DropDownDisplay("PriraVik Cargo International Premium")]
        PRIRAVIK_CARGO_INTERNATIONAL_PREMIUM = 1009,

        [Description("PriraVik Cargo Mail")]
        [DropDownDisplay("PriraVik Cargo Mail")]
        PRIRAVIK_CARGO_MAIL = 1010,

        [Description("PriraVik Cargo Registered Mail")]
        [DropDownDisplay("PriraVik Cargo Registered Mail")]
        PRIRAVIK_CARGO_REGISTERED_MAIL = 1011,

        [Description("PriraVik Cargo Surface Mail")]
        [DropDownDisplay("PriraVik Cargo Surface Mail")]
        PRIRAVIK_CARGO_SURFACE_MAIL = 1012,

        [Description("PriraVik Custom Critical Air Expedite")]
        [DropDownDisplay("PriraVik Custom Critical Air Expedite")]
        PRIRAVIK_CUSTOM_CRITICAL_AIR_EXPEDITE = 1013,

        [Description("PriraVik Custom Critical Air Expedite Exclusive Use")]
        [DropDownDisplay("PriraVik Custom Critical Air Expedite Exclusive Use")]
        PRIRAVIK_CUSTOM_CRITICAL_AIR_EXPEDITE_EXCLUSIVE_USE = 1014,

        [Description("PriraVik Custom Critical Air Expedite Network")]
        [DropDownDisplay("PriraVik Custom Critical Air Expedite Network")]
        PRIRAVIK_CUSTOM_CRITICAL_AIR_EXPEDITE_NETWORK = 1015,

        [Description("PriraVik Custom Critical Charter Air")]
        [DropDownDisplay("PriraVik Custom Critical Charter Air")]
        PRIRAVIK_CUSTOM_CRITICAL_CHARTER_AIR = 1016,

        [Description("PriraVik Custom Critical Point to Point")]
        [DropDownDisplay("PriraVik Custom Critical Point to Point")]
        PRIRAVIK_CUSTOM_CRITICAL_POINT_TO_POINT = 1017,

        [Description("PriraVik Custom Critical Surface Expedite")]
        [DropDownDisplay("PriraVik Custom Critical Surface Expedite")]
        PRIRAVIK_CUSTOM_CRITICAL_SURFACE_EXPEDITE = 1018,

        [Description("PriraVik Custom Critical Surface Expedite Exclusive Use")]
        [DropDownDisplay("PriraVik Custom Critical Surface Expedite Exclusive Use")]
        PRIRAVIK_CUSTOM_CRITICAL_SURFACE_EXPEDITE_EXCLUSIVE_USE = 1019,

        [Description("PriraVik Custom Critical Temp Assure Air")]
        [DropDownDisplay("PriraVik Custom Critical Temp Assure Air")]
        PRIRAVIK_CUSTOM_CRITICAL_TEMP_ASSURE_AIR = 1020,

        [Description("PriraVik Custom Critical Temp Assure Validated Air")]
        [DropDownDisplay("PriraVik Custom Critical Temp Assure Validated Air")]
        PRIRAVIK_CUSTOM_CRITICAL_TEMP_ASSURE_VALIDATED_AIR = 1021,

        [Description("PriraVik Custom Critical White Glove Services")]
        [DropDownDisplay("PriraVik Custom Critical White Glove Services")]
        PRIRAVIK_CUSTOM_CRITICAL_WHITE_GLOVE_SERVICES = 1022,

        [Description("PriraVik Distance Deferred")]
        [DropDownDisplay("PriraVik Distance Deferred")]
        PRIRAVIK_DISTANCE_DEFERRED = 1023,

        [Description("PriraVik Express Saver")]
        [DropDownDisplay("PriraVik Express Saver")]
        PRIRAVIK_EXPRESS_SAVER = 1024,

        [Description("PriraVik First Freight")]
        [DropDownDisplay("PriraVik First Freight")]
        PRIRAVIK_FIRST_FREIGHT = 1025,

        [Description("PriraVik Freight Economy")]
        [DropDownDisplay("PriraVik Freight Economy")]
        PRIRAVIK_FREIGHT_ECONOMY = 1026,

        [Description("PriraVik Freight Priority")]
        [DropDownDisplay("PriraVik Freight Priority")]
        PRIRAVIK_FREIGHT_PRIORITY = 1027,

        /// <summary>
        /// As a worked case, (int)ServiceType.PRIRAVIK_GROUND is 1028, and (ServiceType)1028 gives
        /// this member back. ToString returns the member name, while the Description text has to be
        /// read through reflection.
        /// </summary>
        [Description("PriraVik Ground")]
        [DropDownDisplay("PriraVik Ground")]
        PRIRAVIK_GROUND = 1028,

        /// <summary>
        /// This is a different member from INTERNATIONAL_PRIORITY (1042), even though their
        /// Description texts overlap in wording.
        /// </summary>
        [Description("PriraVik International Priority Plus")]
        [DropDownDisplay("PriraVik International Priority Plus")]
        PRIRAVIK_INTERNATIONAL_PRIORITY_PLUS = 1029,

        [Description("PriraVik Next Day Afternoon")]
        [DropDownDisplay("PriraVik Next Day Afternoon")]
        PRIRAVIK_NEXT_DAY_AFTERNOON = 1030,

        [Description("PriraVik Next Day Early Morning")]
        [DropDownDisplay("PriraVik Next Day Early Morning")]
        PRIRAVIK_NEXT_DAY_EARLY_MORNING = 1031,

        [Description("PriraVik Next Day End of Day")]
        [DropDownDisplay("PriraVik Next Day End of Day")]
        PRIRAVIK_NEXT_DAY_END_OF_DAY = 1032,

        [Description("PriraVik Next Day Freight")]
        [DropDownDisplay("PriraVik Next Day Freight")]
        PRIRAVIK_NEXT_DAY_FREIGHT = 1033,

        [Description("PriraVik Next Day Mid Morning")]
        [DropDownDisplay("PriraVik Next Day Mid Morning")]
        PRIRAVIK_NEXT_DAY_MID_MORNING = 1034,

        /// <summary>
        /// FIRST_OVERNIGHT starts the second name-ordered run at 1035, directly after
        /// PRIRAVIK_NEXT_DAY_MID_MORNING at 1034.
        /// </summary>
        [Description("First Overnight")]
        [DropDownDisplay("First Overnight")]
        FIRST_OVERNIGHT = 1035,

        [Description("Ground Home Delivery")]
        [DropDownDisplay("Ground Home Delivery")]
        GROUND_HOME_DELIVERY = 1036,

        [Description("International Distribution Freight")]
        [DropDownDisplay("International Distribution Freight")]
        INTERNATIONAL_DISTRIBUTION_FREIGHT = 1037,

        [Description("International Economy")]
        [DropDownDisplay("International Economy")]
        INTERNATIONAL_ECONOMY = 1038,

        [Description("International Economy Distribution")]
        [DropDownDisplay("International Economy Distribution")]
        INTERNATIONAL_ECONOMY_DISTRIBUTION = 1039,

        [Description("International Economy Freight")]
        [DropDownDisplay("International Economy Freight")]
        INTERNATIONAL_ECONOMY_FREIGHT = 1040,

        [Description("International First")]
        [DropDownDisplay("International First")]
        INTERNATIONAL_FIRST = 1041,

        [Description("International Priority")]
        [DropDownDisplay("International Priority")]
        INTERNATIONAL_PRIORITY = 1042,

        [Description("International Priority Distribution")]
        [DropDownDisplay("International Priority Distribution")]
        INTERNATIONAL_PRIORITY_DISTRIBUTION = 1043,

        [Description("International Priority Freight")]
        [DropDownDisplay("International Priority Freight")]
        INTERNATIONAL_PRIORITY_FREIGHT = 1044,

        [Description("Priority Overnight")]
        [DropDownDisplay("Priority Overnight")]
        PRIORITY_OVERNIGHT = 1045,

        [Description("Same Day")]
        [DropDownDisplay("Same Day")]
        SAME_DAY = 1046,

        [Description("Same Day City")]
        [DropDownDisplay("Same Day City")]
        SAME_DAY_CITY = 1047,

        [Description("Same Day Metro Afternoon")]
        [DropDownDisplay("Same Day Metro Afternoon")]
        SAME_DAY_METRO_AFTERNOON = 1048,

        [Description("Same Day Metro Morning")]
        [DropDownDisplay("Same Day Metro Morning")]
        SAME_DAY_METRO_MORNING = 1049,

        [Description("Same Day Metro Rush")]
        [DropDownDisplay("Same Day Metro Rush")]
        SAME_DAY_METRO_RUSH = 1050,

        /// <summary>
        /// At 1051, the Description "Smart Post" has a space that the member name lacks, so
        /// matching display text to a member must use the attribute, not ToString.
        /// </summary>
        [Description("Smart Post")]
        [DropDownDisplay("Smart Post")]
        SMART_POST = 1051,

        [Description("Standard Overnight")]
        [DropDownDisplay("Standard Overnight")]
        STANDARD_OVERNIGHT = 1052,

        /// <summary>
        /// At 1053 this member closes the range; a member appended below it without a value would
        /// get 1054.
        /// </summary>
        [Description("Transborder Distribution Consolidation")]
        [DropDownDisplay("Transborder Distribution Consolidation")]
        TRANSBORDER_DISTRIBUTION_CONSOLIDATION = 1053
    }
}

/*
 * Delivery-by hour choices. Each member's value is 700000 plus an hour from 1 to 23, its
 * PELVAVIOConversion code is that hour as two digits, and its Description shows the same hour.
 * Value and code therefore follow from each other: 700009 gives hour 9 and code "09". NONE is 0,
 * with an empty code and description.
 */
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    public enum DeliverBySpecialServiceOptions
    {
        [PELVAVIOConversion("")]
        [Description("")]
        NONE = 0,
        /// <summary>
        /// Codes below 10 keep a leading zero: hour 1 gives "01", not "1", so a code built from
        /// value minus 700000 must be padded to two digits.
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
        /// 12PM is hour 12, value 700012, code "12"; from here the member names use PM, while
        /// values and codes carry on along the 24-hour clock.
        /// </summary>
        [PELVAVIOConversion("12")]
        [Description("Delivery By 12h")]
        PELVAVIO_DELIVERY_BY_12PM = 700012,
        /// <summary>
        /// Worked case: 1PM is 700013 with code "13", because names count on a 12-hour clock and
        /// codes on a 24-hour one.
        /// </summary>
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
        /// 11PM, value 700023 and code "23", is the last; no member covers hour 0 or 24.
        /// </summary>
        [PELVAVIOConversion("23")]
        [Description("Delivery By 23h")]
        PELVAVIO_DELIVERY_BY_11PM = 700023
    }
}

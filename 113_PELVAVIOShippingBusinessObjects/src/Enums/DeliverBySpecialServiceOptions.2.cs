/*
 * Each timed-delivery option links its enum value to a two-digit hour code: the value is 700000
 * plus the hour, and PELVAVIOConversion holds that hour zero-padded, so 700009 gives "09". Hours 1
 * through 23 are covered with no member for hour 0, and NONE (0) carries empty strings for both
 * code and description.
 */
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    /// <summary>
    /// <para>This enum is for Options for Deliver by Special Service Options</para>
    /// </summary>
    public enum DeliverBySpecialServiceOptions
    {
        /// <summary>
        /// With an empty Description and an empty code, NONE gives neither display text nor a code.
        /// </summary>
        [PELVAVIOConversion("")]
        [Description("")] NONE = 0,
        /// <summary>
        /// The first hour is 01, not 00, and 700001 converts to "01".
        /// </summary>
        [PELVAVIOConversion("01")]
        [Description("PELVAVIO Delivery By 01h")] PELVAVIO_DELIVERY_BY_1AM = 700001,
        [PELVAVIOConversion("02")]
        [Description("PELVAVIO Delivery By 02h")] PELVAVIO_DELIVERY_BY_2AM = 700002,
        [PELVAVIOConversion("03")]
        [Description("PELVAVIO Delivery By 03h")] PELVAVIO_DELIVERY_BY_3AM = 700003,
        [PELVAVIOConversion("04")]
        [Description("PELVAVIO Delivery By 04h")] PELVAVIO_DELIVERY_BY_4AM = 700004,
        [PELVAVIOConversion("05")]
        [Description("PELVAVIO Delivery By 05h")] PELVAVIO_DELIVERY_BY_5AM = 700005,
        /// <summary>
        /// This Description writes "DELIVERY BY" in capitals, as do those for 14h and 21h; the
        /// remaining members use "Delivery By", so exact text matches on descriptions differ in
        /// case.
        /// </summary>
        [PELVAVIOConversion("06")]
        [Description("PELVAVIO DELIVERY BY 06h")] PELVAVIO_DELIVERY_BY_6AM = 700006,
        [PELVAVIOConversion("07")]
        [Description("PELVAVIO Delivery By 07h")] PELVAVIO_DELIVERY_BY_7AM = 700007,
        [PELVAVIOConversion("08")]
        [Description("PELVAVIO Delivery By 08h")] PELVAVIO_DELIVERY_BY_8AM = 700008,
        [PELVAVIOConversion("09")]
        [Description("PELVAVIO Delivery By 09h")] PELVAVIO_DELIVERY_BY_9AM = 700009,
        [PELVAVIOConversion("10")]
        [Description("PELVAVIO Delivery By 10h")] PELVAVIO_DELIVERY_BY_10AM = 700010,
        [PELVAVIOConversion("11")]
        [Description("PELVAVIO Delivery By 11h")] PELVAVIO_DELIVERY_BY_11AM = 700011,
        /// <summary>
        /// 12PM means noon here: the value is 700012 and the code is "12".
        /// </summary>
        [PELVAVIOConversion("12")]
        [Description("PELVAVIO Delivery By 12h")] PELVAVIO_DELIVERY_BY_12PM = 700012,
        /// <summary>
        /// From here on, names switch to PM while codes and descriptions stay 24-hour, so 1PM is
        /// 700013 and converts to "13".
        /// </summary>
        [PELVAVIOConversion("13")]
        [Description("PELVAVIO Delivery By 13h")] PELVAVIO_DELIVERY_BY_1PM = 700013,
        [PELVAVIOConversion("14")]
        [Description("PELVAVIO DELIVERY BY 14h")] PELVAVIO_DELIVERY_BY_2PM = 700014,
        [PELVAVIOConversion("15")]
        [Description("PELVAVIO Delivery By 15h")] PELVAVIO_DELIVERY_BY_3PM = 700015,
        [PELVAVIOConversion("16")]
        [Description("PELVAVIO Delivery By 16h")] PELVAVIO_DELIVERY_BY_4PM = 700016,
        [PELVAVIOConversion("17")]
        [Description("PELVAVIO Delivery By 17h")] PELVAVIO_DELIVERY_BY_5PM = 700017,
        [PELVAVIOConversion("18")]
        [Description("PELVAVIO Delivery By 18h")] PELVAVIO_DELIVERY_BY_6PM = 700018,
        [PELVAVIOConversion("19")]
        [Description("PELVAVIO Delivery By 19h")] PELVAVIO_DELIVERY_BY_7PM = 700019,
        [PELVAVIOConversion("20")]
        [Description("PELVAVIO Delivery By 20h")] PELVAVIO_DELIVERY_BY_8PM = 700020,
        [PELVAVIOConversion("21")]
        [Description("PELVAVIO DELIVERY BY 21h")] PELVAVIO_DELIVERY_BY_9PM = 700021,
        [PELVAVIOConversion("22")]
        [Description("PELVAVIO Delivery By 22h")] PELVAVIO_DELIVERY_BY_10PM = 700022,
        /// <summary>
        /// 700023 with code "23" is the last member; no 24h or 00h option follows it.
        /// </summary>
        [PELVAVIOConversion("23")]
        [Description("PELVAVIO Delivery By 23h")] PELVAVIO_DELIVERY_BY_11PM = 700023,
    }
}

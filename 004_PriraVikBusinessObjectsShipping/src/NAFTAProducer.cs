/*
 * Obsolete enum of NAFTA producer choices, each tagged with a drop-down label, a description and a
 * web-services translation; all but NONE also carry an FSMSEnumValue one above their numeric value
 * (Same 0 gives "1", Other 4 gives "5"). Unknown, Other and NONE all translate to "UNKNOWN", so
 * that translation cannot be mapped back to a single member.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Enumeration for NAFTA producer value
    /// </summary>
    [Obsolete]
    public enum NAFTAProducer
    {
        /// <summary>
        /// S
        /// </summary>
        [FSMSEnumValue("1")]
        [DropDownDisplay("S - Same")]
        [Description("Same")]
        [WebServicesTranslationAttribute("SAME")]
        Same = 0,

        /// <summary>
        /// U
        /// </summary>
        [FSMSEnumValue("2")]
        [DropDownDisplay("U - Unknown")]
        [Description("Unknown")]
        [WebServicesTranslationAttribute("UNKNOWN")]
        Unknown = 1,

        /// <summary>
        /// A
        /// </summary>
        [FSMSEnumValue("3")]
        [DropDownDisplay("A - Available To Customs On Request")]
        [Description("Available To Customs On Request")]
        [WebServicesTranslationAttribute("AVAILABLE_UPON_REQUEST")]
        AvailableToCustomsOnRequest = 2,

        /// <summary>
        /// P
        /// </summary>
        [FSMSEnumValue("4")]
        [DropDownDisplay("P - Attached Producer List")]
        [Description("Attached Producer List")]
        [WebServicesTranslationAttribute("MULTIPLE_SPECIFIED")]
        AttachedProducersList = 3,

        /// <summary>
        /// O
        /// </summary>
        [FSMSEnumValue("5")]
        [DropDownDisplay("O - Other")]
        [Description("Other")]
        [WebServicesTranslationAttribute("UNKNOWN")]
        Other =4,

        /// <summary>
        /// NONE holds 5 rather than 0, so a zero-initialized NAFTAProducer is Same; unlike the five
        /// members above, it has no FSMSEnumValue.
        /// </summary>
        [DropDownDisplay("Select")]
        [Description("None")]
        [WebServicesTranslationAttribute("UNKNOWN")]
        NONE = 5,
    }
}

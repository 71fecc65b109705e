/*
 * Names the kinds of rating batch, each with a display description; the UniqueServiceID members
 * are aliases sharing the value and description of a base member.
 */
using System;
using System.ComponentModel;

namespace PriraVik.Rating.BusinessObjects.Enums
{
    public enum BatchUniqueIDType
    {
        [Description("None")] None,
        [Description("Rate Single")] RateSingle,
        [Description("Rate All")] RateAll,
        [Description("Transit Time")] Transit,
        [Description("Rate Small And LTL")] RateSmallAndLTL,
        [Description("Rate LANNEVEL Import")] RateLANNEVELImport,
        // Names that the rates screen (021) uses, one for each batch it rates.
        [Description("Rate Single")] UniqueServiceID = RateSingle,
        /// <summary>
        /// Because aliases equal their base members, ToString on a value may return either name,
        /// but the matching descriptions keep the displayed text the same.
        /// </summary>
        [Description("Rate LANNEVEL Import")] UniqueServiceIDMPSImport = RateLANNEVELImport,
        [Description("Rate All")] UniqueServiceIDBroker = RateAll,
        [Description("Rate Small And LTL")] UniqueServiceIDPackAndLTL = RateSmallAndLTL,
        [Description("Transit Time")] UniqueServiceIDTransitTime = Transit,
    }
}

/*
 * Lists broker options; only the first five carry descriptions, so the friendly-name converter
 * returns empty text for Origin and USE_SHIPPERS_BROKER.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace PriraVik.Rating.BusinessObjects.Enums
{
    /// <summary>
    /// List of broker types
    /// </summary>
    public enum BrokerType
    {
        /// <summary>
        /// Values start at 1, so default(BrokerType), which is 0, matches no member.
        /// </summary>
        [Description("None")] None = 1,
        [Description("Broker Inclusive")] Broker_Inclusive = 2,
        [Description("Broker Inclusive Non Resident Importer")] Broker_Inclusive_Non_Resident_Importer = 3,
        [Description("Broker Select")] Broker_Select = 4,
        [Description("Broker Select Non Resident Importer")] Broker_Select_Non_Resident_Importer = 5,
        // Names that the rates screen (021) uses.
        Origin = 6,
        USE_SHIPPERS_BROKER = 7
    }
}

/*
 * Models a status scan that adds a delivery date, a routing flag, service, postal, commitment and
 * URSA codes, and a list of special handling codes to StatBase.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    /// <summary>
    /// Description:          Tracking string clerded from page 140
    /// STAT68 Industry
    /// </summary>
    public class Stat68 : StatBase
    {
        /// <summary>
        /// Sets the exception type after StatBase has set its own. Every field gets a non-null
        /// value, so callers can add to SpecialHandlingCode without creating the list.
        /// </summary>
        public Stat68()
        {
            TrackExceptionType = "68";

            PackagesRoutedFlag = false;
            ServiceCode = "";
            HALPostalCode = "";
            CommitmentCode = "";
            URSACode = "";
            SpecialHandlingCode = new List<string>(); 
            DeliveryDate = "";
        }

        /// <summary>
        /// Kept as plain text; no date format is checked here.
        /// </summary>
        public string DeliveryDate { get; set; }

        public bool PackagesRoutedFlag { get; set; }

        public string ServiceCode { get; set; }

        public string HALPostalCode { get; set; }

        public string CommitmentCode { get; set; }

        public string URSACode { get; set; }

        public List<string> SpecialHandlingCode { get; set; }
    }
}

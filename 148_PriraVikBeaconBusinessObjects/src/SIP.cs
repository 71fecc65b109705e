/*
 * Models a scan record that adds an airbill entry type and a route number to BaseScan. The
 * constructor presets the entry type to "3", an empty route and fixed track codes.
 */
using System;
using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    /// <summary>
    ///     Description:          Tracking information clerded from page 155
    ///     SIP Industry
    /// </summary>
    [Serializable]
    public class SIP : BaseScan
    {
        [Description("Airbill Entry Type")]
        public string AirbillEntryType { get; set; }


        [Description("Route Number")]
        public string RouteNumber { get; set; }

        public SIP()
        {
            AirbillEntryType = "3";
            RouteNumber = "";
            TrackType = "02";
            TrackExceptionType = "";
            QualificationMarks = "";
        }
    }
}

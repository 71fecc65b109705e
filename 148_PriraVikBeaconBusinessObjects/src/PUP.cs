/*
 * Describes a pickup scan built on BaseScan with track type 08, a blank exception type and blank
 * qualification marks. Only the chargeable code list is created in the constructor, so the string
 * properties such as route number, city and service code stay null until assigned. Each
 * Description attribute gives the property's display label.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    public class PUP : BaseScan
    {
        [Description("Pickup Stop Type")]
        public string PickupStopType { get; set; }
        [Description("Pickup Route Number")]
        public string PickupRouteNumber { get; set; }
        [Description("Destination City Name")]
        public string DestinationCityName { get; set; }
        [Description("Destination Location Code")]
        public string DestinatinoLocationCode { get; set; }
        [Description("Tracking Country COde")]
        public string TrackingCountryCode { get; set; }
        [Description("Package Type")]
        public string PackageType { get; set; }
        [Description("Service Code")]
        public string BaseServiceCode { get; set; }
        [Description("Charageable Code")]
        public List<string> CharageableCode { get; set; }
        [Description("Cosmos Dispatch Number")]
        public string CosmosDispatchNumber { get; set; }

        public PUP() : base()
        {
            CharageableCode = new List<string>();

            TrackType = "08";
            TrackExceptionType = "";
            QualificationMarks = "";
        }
    }
}

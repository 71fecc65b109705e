/*
 * Holds the lookup inputs for one shipment: tracking number, optional ship date, an account or
 * group number and a unique identifier, all given defaults in the constructor.
 */
using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Tracking
{
    [Serializable]
    public class SPODRequest
    {

        [Description("Tracking Number")]
        public string TrackingNumber
        {
            get;
            set;
        }

        [Description("Ship Date")]
        public DateTime? ShipDate
        {
            get;
            set;
        }

        [Description("Shipment Account or SPOD Group Number")]
        public string ShipmentAccountorSPODGroupNumber
        {
            get;
            set;
        }

        [Description("Shipment Unique Identifier")]
        public string UniqueIdentifier
        {
            get;
            set;
        }

        public SPODRequest()
        {
            TrackingNumber = "";
            // Nullable so that the absence of a ship date can be expressed; the strings default to
            // "" instead.
            ShipDate = null;
            ShipmentAccountorSPODGroupNumber = "";
            UniqueIdentifier = "";
        }
    }
}

/*
 * Describes a pickup exception scan built on BaseScan with track type 29. StopType holds the enum
 * and PickupStopType turns it into a one-letter code: drop box D, metered on call T, on call C,
 * over the counter O, regular R, and NONE or any other value an empty string. TrackExceptionType
 * is not set here; the subclasses set their own codes.
 */
using System.Collections.Generic;

namespace PriraVik.Beacon.BusinessObjects
{
    public class PUX : BaseScan
    {
        public string Comment { get; set; }
        public string RouteNumber { get; set; }
        public PickupStopType StopType { get; set; }
        public string PickupStopType
        {
            get
            {
                switch (StopType)
                {
                    case PriraVik.Beacon.BusinessObjects.PickupStopType.DROP_BOX: return "D";
                    case PriraVik.Beacon.BusinessObjects.PickupStopType.METERED_ON_CALL: return "T";
                    case PriraVik.Beacon.BusinessObjects.PickupStopType.NONE: return "";
                    case PriraVik.Beacon.BusinessObjects.PickupStopType.ON_CALL: return "C";
                    case PriraVik.Beacon.BusinessObjects.PickupStopType.OVER_THE_COUNTER: return "O";
                    case PriraVik.Beacon.BusinessObjects.PickupStopType.REGULAR: return "R";
                }
                return "";
            }
        }
        public List<string> SpecialHandlingCodeArray { get; set; }
        public List<string> ChargeableCodeArray { get; set; }

        public PUX() : base()
        {
            TrackType = "29";

            Comment = "";
            RouteNumber = "";
            StopType = PriraVik.Beacon.BusinessObjects.PickupStopType.NONE;
            // Both code lists start empty rather than null.
            SpecialHandlingCodeArray = new List<string>();
            ChargeableCodeArray = new List<string>();
        }
    }
}

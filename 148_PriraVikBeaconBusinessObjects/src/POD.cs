/*
 * Describes a delivery scan: a BaseScan whose constructor sets track type 20 with a blank
 * exception type and resets the delivery location and EDR fields, leaving RouteNumber and
 * ReceivedByName unset.
 */
namespace PriraVik.Beacon.BusinessObjects
{
    public class POD : BaseScan
    {
        public DexDeliveryLocation DeliveryLocation { get; set; }
        public bool EDRLocation { get; set; }
        public string EDRSignatureNumber { get; set; }
        public int EDRLineNumber { get; set; }
        public string EDRDeliveryAddress { get; set; }
        public string RouteNumber { get; set; }
        public string ReceivedByName { get; set; }

        public POD()
            : base()
        {
            TrackType = "20";
            TrackExceptionType = "";

            DeliveryLocation = DexDeliveryLocation.NONE;
            EDRLocation = false;
            EDRSignatureNumber = "";
            // The EDR line number starts at 1, not 0.
            EDRLineNumber = 1;
            EDRDeliveryAddress = "";
        }
    }
}

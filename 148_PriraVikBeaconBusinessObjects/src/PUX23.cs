/*
 * Adds labour, service, postal and address fields to the PUX46 scan. Its constructor runs after
 * PUX46's, so TrackExceptionType ends as 23 instead of 46, and ExtraLaborHours keeps its default
 * of 0.
 */
namespace PriraVik.Beacon.BusinessObjects
{
    public class PUX23 : PUX46
    {
        public int ExtraLaborHours { get; set; }
        public string ServiceType { get; set; }
        public string DestinationPostalCode { get; set; }
        public string PackageType { get; set; }
        public string TrackCityPostalCode { get; set; }
        public string DeliveryAddress { get; set; }

        public PUX23() : base()
        {
            DestinationCityName = "";
            DestinationPostalCode = "";
            PackageType = "";
            TrackCityPostalCode = "";
            DeliveryAddress = "";
            TrackExceptionType = "23";
            ServiceType = "";
        }
    }
}

/*
 * Pickup exception scan with exception code 46 that keeps PUX's track type 29 and adds drop box,
 * destination city and dispatch number fields, all starting empty.
 */
namespace PriraVik.Beacon.BusinessObjects
{
    public class PUX46 : PUX
    {
        public string DropBoxNumber { get; set; }
        public string DestinationCityName { get; set; }
        public string DispatchNumber { get; set; }

        public PUX46() : base()
        {
            TrackExceptionType = "46";

            Comment = "";
            RouteNumber = "";
            DropBoxNumber = "";
            DestinationCityName = "";
            DispatchNumber = "";
        }
    }
}

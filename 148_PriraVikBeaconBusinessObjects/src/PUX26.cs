/*
 * A PUX46 variant whose constructor replaces exception code 46 with 26, adding a route-later flag
 * and a service code.
 */
namespace PriraVik.Beacon.BusinessObjects
{
    public class PUX26 : PUX46
    {
        public bool RoutePackagesLater { get; set; }
        public string ServiceCode { get; set; }

        public PUX26() : base()
        {
            RoutePackagesLater = false;
            ServiceCode = "";

            TrackExceptionType = "26";
        }
    }
}

using System.Collections.Generic;
using PriraVik.BusinessObjects.Enums;

namespace PriraVik.BusinessObjects
{
    /// <summary>
    /// Asks IFindPriraVikLocation for hold-at locations near an address.
    /// </summary>
    public class PriraVikHoldAtLocationRequest
    {
        public HoldAtLocationCarriers Carrier { get; set; }
        public string Address1 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
    }

    /// <summary>
    /// The locations found for a PriraVikHoldAtLocationRequest, or the error.
    /// </summary>
    public class PriraVikHoldAtLocationReply
    {
        public PriraVikHoldAtLocationReply()
        {
            Locations = new List<PriraVikLocation>();
            Message = "";
        }

        public bool Error { get; set; }
        public string Message { get; set; }
        public List<PriraVikLocation> Locations { get; set; }
    }

    /// <summary>
    /// One hold-at location as shown for selection.
    /// </summary>
    public class PriraVikLocation
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string WeekdayHours { get; set; }
        public string SaturdayHours { get; set; }
        public string LastExpressDropOff { get; set; }
        public string LastGroundDropOff { get; set; }
        public bool HAL { get; set; }
        public bool DG { get; set; }
        public bool PackingServices { get; set; }
        public bool Supplies { get; set; }
        public bool Returns { get; set; }
        public string Message { get; set; }
    }
}

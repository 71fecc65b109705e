using System.ComponentModel;

namespace PriraVik.BusinessObjects.Locator
{
    /// <summary>
    /// Search radius of a LocatorRequest. A new one holds the same 50 miles the locator engine
    /// uses when a request carries no radius.
    /// </summary>
    public class Radius
    {
        [Description("Distance")]
        public decimal Distance { get; set; }

        [Description("Units")]
        public RadiusUnits Units { get; set; }

        public Radius()
        {
            this.Distance = 50;
            this.Units = RadiusUnits.MI;
        }
    }
}

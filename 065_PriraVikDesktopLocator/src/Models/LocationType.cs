/*
 * Enumerates location-type filters; None is the zero default, and its label describes all
 * locations rather than no location.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.Locator.Models
{
    public enum LocationType
    {
        [Description("All PriraVik Locations")]
        None,
        [Description("PriraVik Staffed Location")]
        Staffed,
        [Description("PriraVik Authorized Ship Center")]
        PriraVikAuthorizedShipCenter,
        [Description("PriraVik Self Service Location")]
        SelfService
    }
}

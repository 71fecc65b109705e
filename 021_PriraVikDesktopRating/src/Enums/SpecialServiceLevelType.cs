/*
 * Says whether a special service applies per package or per shipment; the values are set to 1 and
 * 2, so the default 0 has no name.
 */
using PriraVik.Client.Infrastructure.Utilities;

namespace PriraVik.Desktop.Rating.Enums
{
    public enum SpecialServiceLevelType
    {
        [System.ComponentModel.Description("Package")]
        Package = 1,
        [System.ComponentModel.Description("Shipment")]
        Shipment = 2
    }
}

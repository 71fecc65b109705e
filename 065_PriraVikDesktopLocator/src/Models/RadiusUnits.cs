/*
 * Distance units for a search radius; KM is zero, so it is the default.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.Locator.Models
{
    public enum RadiusUnits
    {
        [Description("Kilometers")]
        KM,
        [Description("Miles")]
        MI
    }
}

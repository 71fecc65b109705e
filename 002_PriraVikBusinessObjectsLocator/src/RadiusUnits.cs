/*
 * Distance units for a radius: KM has value 0, MI 1.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Locator
{
    public enum RadiusUnits { [Description("Kilometers")]KM = 0, [Description("Miles")]MI };
}

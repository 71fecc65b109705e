/*
 * Package choices with display text, numbered 0 to 6; YourPackage at 0 is the default, so an unset
 * package reads as the customer's own packaging.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Enums
{
    public enum PackageType
    {
        [Description("Your Package")]
        YourPackage = 0,
        [Description("PriraVik Envelope")]
        PriraVikEnvelope = 1,
        [Description("PriraVik Pak")]
        PriraVikPak = 2,
        [Description("PriraVik Box")]
        PriraVikBox = 3,
        [Description("PriraVik Tube")]
        PriraVikTube = 4,
        [Description("PriraVik 10Kg Box")]
        PriraVik10KgBox = 5,
        [Description("PriraVik 25Kg Box")]
        PriraVik25KgBox = 6
    }
}

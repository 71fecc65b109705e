/*
 * Destination choice with Description text; the Select placeholder None is 1, not 0, so a default
 * value matches no member.
 */
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    public enum DestinationType
    {
        [Description("Select")]
        None = 1,
        [Description("International")]
        International = 10,
        [Description("Domestic")]
        Domestic = 20,
        [Description("Both")]
        Both = 30
    }
}

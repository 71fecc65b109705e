/*
 * Enumerates redirect-to-hold options; None is zero, so an unset value reads as None, and each
 * member carries a label.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.Locator.Models
{
    public enum RedirectToHoldLocationType
    {
        [Description("None")]
        None,
        [Description("PriraVik Express")]
        EXPRESS,
        [Description("PriraVik Ground")]
        GROUND,
        [Description("PriraVik Ground Home Delivery")]
        HOMEDELIVERY
    }
}

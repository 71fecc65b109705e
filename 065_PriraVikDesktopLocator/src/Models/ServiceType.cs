/*
 * Enumerates service filters for a search; None is zero and labelled as all services, so an unset
 * value carries that label.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.Locator.Models
{
    public enum ServiceType
    {
        [Description("All PriraVik Services")]
        None,
        [Description("PriraVik Express")]
        Express,
        [Description("PriraVik Freight")]
        Freight,
        [Description("PriraVik Ground")]
        Ground,
        [Description("PriraVik Ground Home Delivery")]
        Home
    }
}

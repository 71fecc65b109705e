/*
 * Shipment history status choices, from All (0) to Open (5); Shipped is described as "Confirmed",
 * so its Description differs from its name.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    public enum HistoryShipmentStatusTypes
    {
        [Description("All")]
        All,
        [Description("Confirmed")]
        Shipped,
        [Description("Deleted")]
        Deleted,
        [Description("Closed")]
        Closed,
        [Description("Unknown")]
        Unknown,
        [Description("Open")]
        Open
    }
    
}

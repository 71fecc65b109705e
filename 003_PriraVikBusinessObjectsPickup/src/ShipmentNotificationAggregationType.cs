/*
 * Names two aggregation levels; PER_PACKAGE is 0 and so the default.
 */
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.BusinessObjects.Pickup
{
    public enum ShipmentNotificationAggregationType
    {
        PER_PACKAGE,
        PER_SHIPMENT
    }
}

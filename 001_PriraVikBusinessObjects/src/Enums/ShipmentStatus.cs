/*
 * Implicitly numbered 0 to 5; Shipped is 0 and the default, while Open, declared last, is 5.
 */
namespace PriraVik.BusinessObjects.Enums
{
    public enum ShipmentStatus
    {
        Shipped = 0,
        Deleted,
        Closed,
        Unknown,
        All,
        Open
    }
}

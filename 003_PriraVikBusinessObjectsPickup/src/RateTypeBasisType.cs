/*
 * Names five rate bases, numbered 0 to 4 in order, with ACCOUNT as the default.
 */
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.BusinessObjects.Pickup
{
    public enum RateTypeBasisType
    {
        ACCOUNT,
        ACTUAL,
        CURRENT,
        CUSTOM,
        LIST
    }
}

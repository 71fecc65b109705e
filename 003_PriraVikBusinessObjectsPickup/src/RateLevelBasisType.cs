/*
 * Names two rate levels; BUNDLED_RATE is 0 and so the default.
 */
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.BusinessObjects.Pickup
{
    public enum RateLevelBasisType
    {
        BUNDLED_RATE,
        INDIVIDUAL_PACKAGE_RATE
    }
}

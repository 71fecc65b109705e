/*
 * Says whether a charge is based on one package or all packages.
 */
namespace PriraVik.BusinessObjects.Pickup
{
    public enum ChargeBasisLevelType
    {
        CURRENT_PACKAGE,
        SUM_OF_PACKAGES,
    }
}

/*
 * Whether an ETD step is confirmed or deferred; CONFIRMED is default.
 */
namespace PriraVik.BusinessObjects.Pickup
{
    public enum EtdConfirmationType
    {
        CONFIRMED,
        DEFERRED,
    }
}

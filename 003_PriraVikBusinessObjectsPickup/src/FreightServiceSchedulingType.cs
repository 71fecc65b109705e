/*
 * How freight service is scheduled: limited, standard or will call.
 */
namespace PriraVik.BusinessObjects.Pickup
{
    public enum FreightServiceSchedulingType
    {
        LIMITED,
        STANDARD,
        WILL_CALL,
    }
}

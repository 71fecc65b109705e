/*
 * Units for a distance, kilometres or miles; KM is the default.
 */
namespace PriraVik.BusinessObjects.Pickup
{
    public enum DistanceUnits
    {
        KM,
        MI,
    }
}

/*
 * Marks a shipment as domestic or international; DOMESTIC is 0, the default.
 */
namespace PriraVik.BusinessObjects.Pickup
{
    public enum CountryRelationshipType
    {
        DOMESTIC,
        INTERNATIONAL,
    }
}

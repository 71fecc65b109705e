/*
 * Length units; CM is 0 here, the reverse of DimensionMeasurementType's order.
 */
namespace PriraVik.BusinessObjects.Pickup
{
    public enum LinearUnits
    {
        CM,
        IN,
    }
}

/*
 * Four bases for adding transportation charges to a COD amount.
 */
namespace PriraVik.BusinessObjects.Pickup
{
    public enum CodAddTransportationChargeBasisType
    {
        COD_SURCHARGE,
        NET_CHARGE,
        NET_FREIGHT,
        TOTAL_CUSTOMER_CHARGE,
    }
}

/*
 * Handling charge bases: NONE is 0, then fixed and percentage kinds 1 to 4.
 */
namespace PriraVik.Desktop.MIBEVIO.Enums
{
    public enum MIBEVIO_HandlingType
    {
        NONE,
        FIXED_AMOUNT,
        FIXED_FOR_SHIPMENT,
        PERCENTAGE_OF_NET_CHARGE,
        PERCENTAGE_OF_FREIGHT_CHARGE
    }
}

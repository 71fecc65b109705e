/*
 * Kinds of freight delivery guarantee: by date, morning or time.
 */
namespace PriraVik.BusinessObjects.Pickup
{
    public enum FreightGuaranteeType
    {
        GUARANTEED_DATE,
        GUARANTEED_MORNING,
        GUARANTEED_TIME,
    }
}

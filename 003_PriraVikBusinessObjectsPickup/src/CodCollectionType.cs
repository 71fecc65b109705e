/*
 * Forms of payment accepted for a COD collection; ANY is 0, the default.
 */
namespace PriraVik.BusinessObjects.Pickup
{
    public enum CodCollectionType
    {
        ANY,
        CASH,
        COMPANY_CHECK,
        GUARANTEED_FUNDS,
        PERSONAL_CHECK,
    }
}

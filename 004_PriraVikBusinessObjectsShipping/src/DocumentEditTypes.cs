/*
 * Two document kinds, NAFTACOO (0) and CommercialInvoice (1), with no codes or labels attached.
 */
namespace PriraVik.BusinessObjects.Shipping
{
    public enum DocumentEditTypes
    {
        NAFTACOO,
        CommercialInvoice
    }
}

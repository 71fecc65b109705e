/*
 * Names six upload kinds, numbered 0 to 5; only the first two share their numbers with
 * RequestedShippingDocumentType.
 */
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.BusinessObjects.Pickup
{
    public enum UploadDocumentType
    {
        CERTIFICATE_OF_ORIGIN,
        COMMERCIAL_INVOICE,
        ETD_LABEL,
        NAFTA_CERTIFICATE_OF_ORIGIN,
        OTHER,
        PRO_FORMA_INVOICE
    }
}

/*
 * Names 15 document kinds, numbered 0 to 14 in declaration order, which is also alphabetical.
 */
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.BusinessObjects.Pickup
{
    public enum RequestedShippingDocumentType
    {
        CERTIFICATE_OF_ORIGIN,
        COMMERCIAL_INVOICE,
        CUSTOMER_SPECIFIED_LABELS,
        CUSTOM_PACKAGE_DOCUMENT,
        CUSTOM_SHIPMENT_DOCUMENT,
        DANGEROUS_GOODS_SHIPPERS_DECLARATION,
        EXPORT_DECLARATION,
        FREIGHT_ADDRESS_LABEL,
        GENERAL_AGENCY_AGREEMENT,
        LABEL,
        /// <summary>
        /// NAFTA_CERTIFICATE_OF_ORIGIN is 10 here but 3 in UploadDocumentType, so converting
        /// between the two types must go by name, not by number.
        /// </summary>
        NAFTA_CERTIFICATE_OF_ORIGIN,
        OP_900,
        PENDING_SHIPMENT_EMAIL_NOTIFICATION,
        PRO_FORMA_INVOICE,
        RETURN_INSTRUCTIONS
    }
}

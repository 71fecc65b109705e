/*
 * Which reference a COD return carries: invoice, PO, reference or tracking.
 */
namespace PriraVik.BusinessObjects.Pickup
{
    public enum CodReturnReferenceIndicatorType
    {
        INVOICE,
        PO,
        REFERENCE,
        TRACKING,
    }
}

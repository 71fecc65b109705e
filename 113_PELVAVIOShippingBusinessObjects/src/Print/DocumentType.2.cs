/*
 * Kinds of printable document, from labels and connotes to manifests, invoices and return or
 * MedPak variants. Each member is numbered explicitly from 0 to 16, so the values stay fixed if
 * the members are reordered.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Print
{
    [System.Serializable]
    public enum DocumentType
    {
        NONE = 0,
        LABELS = 1,
        LAROSELABEL = 2,
        ADDRESSLABEL = 3,
        ERRORLABEL = 4,
        ERRORDOCUMENT = 5,
        CONNOTE = 6,
        SUMMARYMANIFEST = 7,
        DETAILEDMANIFEST = 8,
        PDFMANIFEST = 9,
        INVOICE = 10,
        RETURNLABEL = 11,
        MEDPAKLABEL = 12,
        RETURNCONNOTE = 13,
        MEDPAKCONNOTE = 14,
        ACSDRYICE = 15,
        CCI = 16
    }
}

/*
 * Output formats for documents: the EPL and ZPL label printer languages, PDF and XPS, with None as
 * 0.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Print
{
    [System.Serializable]
    public enum DocumentFormatType
    {
        None,
        EPL,
        ZPL,
        PDF,
        XPS
    }
}

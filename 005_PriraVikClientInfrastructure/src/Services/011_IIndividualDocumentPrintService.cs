namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// None marks a document with no printable format; each format maps to at most one print
    /// service.
    /// </summary>
    public enum PrintDocumentType
    {
        RTF,
        PDF,
        XPS,
        OXPS,
        RAW,
        ZPL,
        EPL,
        Image,
        DIB,
        DOCX,
        None,
        // Further names the modules use.
        DibFile,
        ImagePDF,
        LABEL_EPL,
        LABEL_PDF,
        LABEL_PNG,
        Label299,
        NotSet,
        PNG,
        PdfFile,
        PngFile,
        PriraVikInternationalLabel,
        Zpl,
        // The print services' own names for the formats they print (100); the same values, so a
        // document of that type reaches them.
        PrintOXPS = OXPS,
        PrintRTF = RTF,
        PrintXPS = XPS,
        PrintZPL = ZPL,
    }

    public enum PrintOrientation
    {
        Portrait,
        Landscape
    }

    /// <summary>
    /// Each implementation handles only the format named by SupportedFormat.
    /// </summary>
    public interface IIndividualDocumentPrintService
    {
        PrintDocumentType SupportedFormat { get; }

        void PrintDocument(PrintDocument document);
    }
}

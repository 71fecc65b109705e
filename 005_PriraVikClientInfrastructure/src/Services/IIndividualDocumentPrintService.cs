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
        // The names the label writers (028, 029, 147) type their documents with stand for the
        // format they are: Eltron labels (Label299) are EPL, PNG labels Image, and a document not
        // yet typed None.
        DibFile = DIB,
        PdfFile = PDF,
        ImagePDF = PDF,
        LABEL_PDF = PDF,
        LABEL_EPL = EPL,
        Label299 = EPL,
        PngFile = Image,
        PNG = Image,
        LABEL_PNG = Image,
        Zpl = ZPL,
        NotSet = None,
        PriraVikInternationalLabel = None,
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

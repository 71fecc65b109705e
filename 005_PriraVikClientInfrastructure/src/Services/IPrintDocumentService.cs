/*
 * Prints a document and lists the names of available printers.
 */
namespace PriraVik.Client.Infrastructure.Services
{
    public interface IPrintDocumentService
    {
        void Print(PrintDocument document);

        string[] PrinterNames { get; }
    }
}

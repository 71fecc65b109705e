/*
 * Contract that prints a label file with the given options and returns a status.
 */
namespace PriraVik.BusinessObjects.Shipping
{
    public interface IFilePrinting
    {
        FilePrintStatus PrintLabelFile(FilePrintOptions options);
    }
    
}

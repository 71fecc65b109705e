/*
 * Declares opening a file with a header, writing rows, and closing.
 */
namespace PriraVik.Desktop.LargeBatch.Models
{
    public interface IExcelFile
    {
        void CloseDocument();
        void OpenFile(string fileName, string[] Header, string jobID = "");
        void WriteRow(string[] row);
    }
}

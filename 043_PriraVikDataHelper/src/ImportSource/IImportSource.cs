// The contract through which ImportSourceEquality compares import sources; its members are the
// ones the comparer reads.
namespace PriraVik.DataHelper.ImportSource
{
    /// <summary>
    /// A named import source: its kind, the file or connection it reads, and the worksheet or
    /// table within it.
    /// </summary>
    public interface IImportSource
    {
        string Name { get; }
        PriraVik.DataHelper.ImportTemplate.ImportType ImportType { get; }
        string FileOrConnection { get; }
        string WorksheetOrDatatable { get; }
    }
}

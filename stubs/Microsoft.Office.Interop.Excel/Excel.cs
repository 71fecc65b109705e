// Stand-in for the Excel primary interop assembly (not served by any registry): the interfaces and
// members that 080's quick export calls, written from that caller. Excel itself does the work
// through COM on a machine that has it; where it is missing, creating the application fails and
// the caller reports it.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlSaveAsAccessMode
    {
        xlExclusive = 3,
        xlNoChange = 1,
        xlShared = 2
    }

    public interface Application
    {
        Workbooks Workbooks { get; }
        void Quit();
    }

    public interface Workbooks
    {
        Workbook Add(object Template);
    }

    public interface Workbook
    {
        Sheets Sheets { get; }
        void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended,
            object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru, object TextCodepage,
            object TextVisualLayout, object Local);
        void Close(object SaveChanges, object Filename, object RouteWorkbook);
    }

    public interface Sheets
    {
        object Add(object Before, object After, object Count, object Type);
    }

    public interface Worksheet
    {
        string Name { get; set; }
        Range Cells { get; }
    }

    public interface Range
    {
        object NumberFormat { get; set; }
        dynamic this[object RowIndex, object ColumnIndex] { get; set; }
    }
}

using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace PriraVik.Desktop.LargeBatch.Models
{
    /// <summary>
    /// Writes an export as an .xlsx workbook with one sheet: the header row first, then one row per
    /// WriteRow, every value as an inline text cell. CloseDocument saves the file; it does nothing
    /// when no file was opened.
    /// </summary>
    public class ExcelFile : IExcelFile
    {
        SpreadsheetDocument _document;
        SheetData _sheetData;

        public void OpenFile(string fileName, string[] Header, string jobID = "")
        {
            CloseDocument();
            _document = SpreadsheetDocument.Create(fileName, SpreadsheetDocumentType.Workbook);
            WorkbookPart workbookPart = _document.AddWorkbookPart();
            workbookPart.Workbook = new Workbook();
            WorksheetPart worksheetPart = workbookPart.AddNewPart<WorksheetPart>();
            _sheetData = new SheetData();
            worksheetPart.Worksheet = new Worksheet(_sheetData);
            Sheets sheets = workbookPart.Workbook.AppendChild(new Sheets());
            sheets.Append(new Sheet() { Id = workbookPart.GetIdOfPart(worksheetPart), SheetId = 1, Name = "Export" });
            WriteRow(Header);
        }

        public void WriteRow(string[] row)
        {
            if (_sheetData == null) return;
            Row r = new Row();
            foreach (string value in row)
            {
                r.Append(new Cell() { DataType = CellValues.InlineString, InlineString = new InlineString(new Text(value ?? "")) });
            }
            _sheetData.Append(r);
        }

        public void CloseDocument()
        {
            if (_document == null) return;
            _document.WorkbookPart.Workbook.Save();
            _document.Dispose();
            _document = null;
            _sheetData = null;
        }
    }
}

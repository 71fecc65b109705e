/*
 * Exports a DataTable to an .xlsx workbook with the Open XML SDK: a template is copied over the
 * target file and rows are appended to its last worksheet. Columns and values follow the same path
 * as the delimited exporter: ExportFileColumns picks the columns and each mapping produces the
 * text. Every cell is written as an inline string, so no numeric or date typing is applied. After
 * each data row, the RowExported event receives a comma-joined text form of that row and its sheet
 * row number.
 */
using System;
using System.IO;
using System.Linq;
using System.Data;
using System.Collections.Generic;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using System.Reflection;

namespace PriraVik.DataHelper.ExportSource
{
    public class ExcelDataTableExport : IExportDataTable
    {
        public void ExportFile(DataTable source, ExportFileSettings settings, string fileName, List<PriraVik.DataHelper.Translation.CustomTranslation> scriptedTranslations, List<PriraVik.DataHelper.Translation.SavedTranslation> savedTranslations)
        {
            // A configured template that exists is used first. A null or missing path falls
            // through to Template.xlsx beside the running assembly, and with neither file the
            // export throws before any rows are written.
            if (File.Exists(settings.ExcelTemplateFile))
            {
                File.Copy(settings.ExcelTemplateFile, fileName, true);
            }
            else
            {
                // GetDirectoryName on the CodeBase file URI keeps a file:\ prefix, which is
                // stripped here to leave a plain folder path.
                string s = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
                s = s.Replace(@"file:\", "").Trim();
                s = s + @"\Template.xlsx";
                if (File.Exists(s))
                {
                    File.Copy(s, fileName, true);
                }
                else { throw new Exception("Excel Template.xlsx file is missing, please copy the file to the application root and retry"); }
            }
            List<ExportColumn> columns = ExportFileColumns.Columns(source, settings);
            using (SpreadsheetDocument doc = SpreadsheetDocument.Open(fileName, true))
            {
                // Only the last worksheet part is written to; any other sheets from the template
                // stay as copied.
                SheetData sheetData = doc.WorkbookPart.WorksheetParts.Last().Worksheet.GetFirstChild<SheetData>();
                // index is the 1-based sheet row number, so it becomes 2 for the first data row
                // when a header row is written.
                int index = 1;
                if (settings.ColumnHeaders)
                {
                    Row firstRow = new Row();
                    firstRow.RowIndex = Convert.ToUInt32(index);
                    int columnIndex = 1;
                    foreach (ExportColumn col in columns)
                    {
                        // Header cells carry the output column name, or stay empty for a column
                        // with no mapping.
                        Cell c = createTextCell(columnIndex, index, col.Mapping == null ? "" : col.Mapping.OutputColumnName);
                        firstRow.AppendChild(c);
                        columnIndex = columnIndex + 1;
                    }
                    sheetData.AppendChild(firstRow);
                    index = index + 1;
                }
                foreach (DataRow dr in source.Rows)
                {
                    Row thisRow = new Row();
                    thisRow.RowIndex = Convert.ToUInt32(index);
                    string line = "";
                    // The backtick qualifier and the comma here only shape the text handed to
                    // RowExported; they are never written to the sheet.
                    string qualifier = "`";
                    string delimiter = ",";
                    int columnIndex = 1;
                    foreach (ExportColumn col in columns)
                    {
                        string stringValue = "";
                        if (col.FillerColumn || col.Mapping == null)
                        {
                            stringValue = "";
                        }
                        else
                        {
                            stringValue = col.Mapping.GetValue(dr, scriptedTranslations, savedTranslations);
                        }
                        line += qualifier + stringValue + qualifier + delimiter;
                        Cell c = createTextCell(columnIndex, index, stringValue);
                        thisRow.AppendChild(c);
                        columnIndex = columnIndex + 1;
                    }
                    sheetData.AppendChild(thisRow);
                    if (RowExported != null)
                    {
                        RowExportedEventArgs rea = new RowExportedEventArgs();
                        rea.ExportedRow = line;
                        rea.Row = dr;
                        // Unlike in the text exporters, RowIndex here is the sheet row number, not
                        // a 0-based count of data rows.
                        rea.RowIndex = index;
                        line = line.Substring(0, line.Length - 1);
                        RowExported(new object(), rea);
                    }
                    index++;
                }
            }
            FileSecurity.AdjustReadWriteFile(fileName);
        }
        /// <summary>
        /// Builds a cell that holds its value as an inline string at a reference such as C5 for
        /// column 3, row 5.
        /// </summary>
        private static Cell createTextCell(int columnIndex, int rowIndex, object cellValue)
        {
            Cell cell = new Cell();
            cell.DataType = CellValues.InlineString;
            cell.CellReference = getColumnName(columnIndex) + rowIndex;
            InlineString inlineString = new InlineString();
            Text t = new Text();
            t.Text = cellValue.ToString();
            inlineString.AppendChild(t);
            cell.AppendChild(inlineString);
            return cell;
        }
        /// <summary>
        /// Converts a 1-based column number to letters in bijective base 26: 26 gives Z, while 28
        /// gives remainder 1 (B) and then 1 left over (A), so AB. Zero or a negative number gives
        /// an empty string.
        /// </summary>
        private static string getColumnName(int columnIndex)
        {
            int dividend = columnIndex;
            string columnName = String.Empty;
            int modifier;
            while (dividend > 0)
            {
                modifier = (dividend - 1) % 26;
                columnName = Convert.ToChar(65 + modifier).ToString() + columnName;
                dividend = (int)((dividend - modifier) / 26);
            }
            return columnName;
        }
        public event EventHandler<RowExportedEventArgs> RowExported;
    }
}

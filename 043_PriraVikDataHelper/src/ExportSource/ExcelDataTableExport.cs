/*
 * Writes a DataTable into an .xlsx file by first copying a template workbook to the output path.
 * It then appends rows to the sheet data of the workbook's last worksheet part. Each cell is an
 * inline string whose reference is built from a 1-based column number and the sheet row number.
 * Values come from the same ExportColumn mappings as the text exporters. After each row,
 * RowExported carries a backtick-qualified, comma-joined copy of the values, the source row and
 * the sheet row number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Data;

using System.IO;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml.Packaging;
using PriraVik.DataHelper.ExportSource;
using PriraVik.DataHelper.Translation;

namespace PriraVik.DataHelper.ExportSource
{
  public  class ExcelDataTableExport : IExportDataTable
    {
        #region IExportDataTable Members

        public event EventHandler<RowExportedEventArgs> RowExported;

        public void ExportFile(DataTable source, ExportFileSettings settings,string fileName, List<CustomTranslation> scriptedTranslations, List<SavedTranslation> savedTranslations)
        {

            // A template named in the settings is preferred; copying with overwrite replaces any
            // existing output file.
            if (File.Exists(settings.ExcelTemplateFile))
            {
                File.Copy(settings.ExcelTemplateFile, fileName, true);
            }
            else
            {
                // setting path to xlsx template
                string p = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
                // Strips the file: prefix that remains after taking the directory of the
                // assembly's CodeBase URI, leaving a local folder in which to look for
                // Template.xlsx.
                p = p.Replace(@"file:\", "").Trim();
                p += @"\Template.xlsx";
                if (File.Exists(p))
                {
                    File.Copy(p, fileName, true);
                }
                else
                {
                    // Without either template, no output is written and the export stops here.
                    Exception e = new Exception("Excel Template.xlsx file is missing, please copy the file to the application root and retry");
                    throw e;
                }
            }


         
            List<ExportColumn> columns = ExportFileColumns.Columns(source, settings);

            using (SpreadsheetDocument xl = SpreadsheetDocument.Open(fileName, true))
            {

                WorkbookPart workbookPart = xl.WorkbookPart;

                // Rows go to whichever worksheet part the package lists last.
                WorksheetPart worksheetPart =
                   workbookPart.WorksheetParts.Last();

                // New rows are appended after whatever rows the template's sheet data already
                // holds.
                SheetData sheetData =
                       worksheetPart.Worksheet.GetFirstChild<SheetData>();


                // Sheet rows are 1-based: the header takes row 1 and data starts at row 2, or at
                // row 1 without headers. Unlike the text exporters, this number is what
                // RowExported reports.
                int rowIndex = 1;

                if (settings.ColumnHeaders)
                {
                    // columns headers

                    Row row = new Row();
                    row.RowIndex = (uint)rowIndex;

                    int columnIndex = 1;

                    foreach (ExportColumn column in columns)
                    {
                        Cell cell = createTextCell(columnIndex, rowIndex , column.Mapping == null ? "" : column.Mapping.OutputColumnName);

                        row.AppendChild(cell);
                        columnIndex++;
                    }

                    sheetData.AppendChild(row);

                    rowIndex = 2;
                }

                foreach (DataRow sourceRow in source.Rows)
                {

                    Row row = new Row();
                    row.RowIndex = (uint)rowIndex;

                    string line = "";
                    // These separators only format the event text; the delimited-file settings are
                    // not used here.
                    string deliminiter = "`";
                    string delimiter = ",";

                    int columnIndex = 1;

                    foreach (ExportColumn column in columns)
                    {
                        string val = "";

                        if (column.FillerColumn || column.Mapping == null)
                        {
                            // something screwed up set default val to blank
                            val = "";
                        }
                        else
                        {
                            val = column.Mapping.GetValue(sourceRow,scriptedTranslations,savedTranslations);
                        }

                        line += deliminiter + val + deliminiter + delimiter;


                        // Add Excel 
                        Cell cell = createTextCell(columnIndex, rowIndex, val);

                        row.AppendChild(cell);
                        columnIndex++;

                    }


                    sheetData.AppendChild(row);

                    if (RowExported != null)
                    {
                        RowExportedEventArgs e = new RowExportedEventArgs();
                        //remove last delimiter
                        line = line.Substring(0, line.Length - 1);
                        e.ExportedRow = line;
                        e.Row = sourceRow;
                        e.RowIndex = rowIndex;
                        RowExported(new Object(), e);
                    }

                    rowIndex++;
                }
            }

            // some export files were giving write protected errors
            FileSecurity.AdjustReadWriteFile(fileName);
        }

        /// <summary>
        /// Inline strings keep the text inside the cell, so no shared string table is needed.
        /// </summary>
        static private Cell createTextCell(int columnIndex, int rowIndex, object cellValue)
        {
            Cell cell = new Cell();
            cell.DataType = CellValues.InlineString;
            cell.CellReference = getColumnName(columnIndex) + rowIndex;

            InlineString inlineString = new InlineString();
            Text text = new Text();
            text.Text = cellValue.ToString();
            inlineString.AppendChild(text);

            cell.AppendChild(inlineString);
            return cell;
        }


        /// <summary>
        /// Converts a 1-based column number to Excel letters in bijective base 26. For 28:
        /// (28-1)%26 = 1 gives B and the dividend becomes 1; then 0 gives A, so the result is AB.
        /// For 26, a single step gives Z.
        /// </summary>
        static private string getColumnName(int columnIndex)
        {
            int dividend = columnIndex;
            string columnName = String.Empty;
            int modulo;


            while (dividend > 0)
            {
                modulo = (dividend - 1) % 26;
                columnName = Convert.ToChar(65 + modulo).ToString() + columnName;
                dividend = (dividend - modulo) / 26;
            }

            return columnName;
        }


        #endregion
    }
}

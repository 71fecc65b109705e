/*
 * Writes a DataTable as fixed-width text with no delimiters: each value is trimmed, cut to its
 * column's FixedWidth and padded with spaces. Columns come from ExportFileColumns and values from
 * each column's mapping, as in the delimited exporter. An optional header line of output names is
 * formatted the same way. RowExported is raised after every data line, with the line's 0-based
 * index.
 */
using System;
using System.IO;
using System.Data;
using System.Collections.Generic;

namespace PriraVik.DataHelper.ExportSource
{
    public class FixedDataTableExport : IExportDataTable
    {
        public void ExportFile(DataTable source, ExportFileSettings settings, string fileName, List<PriraVik.DataHelper.Translation.CustomTranslation> scriptedTranslations, List<PriraVik.DataHelper.Translation.SavedTranslation> savedTranslations)
        {
            // The target file is overwritten, not appended to.
            using (StreamWriter sw = new StreamWriter(fileName, false))
            {
                List<ExportColumn> columns = ExportFileColumns.Columns(source,settings);
                if (settings.ColumnHeaders && columns.Count > 0)
                {
                    string colHeader = "";
                    foreach (ExportColumn col in columns)
                    {
                        int fixedWidth = 0;
                        // A column without a FixedWidth counts as width 0, so it adds nothing to
                        // the line.
                        if (col.FixedWidth.HasValue) fixedWidth = col.FixedWidth.Value;
                        colHeader += format(col.Mapping == null ? "" : col.Mapping.OutputColumnName, fixedWidth);
                    }
                    sw.WriteLine(colHeader);
                }
                if (source != null)
                {
                    int rowIndex = 0;
                    foreach (DataRow dr in source.Rows)
                    {
                        string line = "";
                        foreach (ExportColumn col in columns)
                        {
                            string value = "";
                            if (col.FillerColumn || col.Mapping == null)
                            {
                                value = "";
                            }
                            else
                            {
                                value = col.Mapping.GetValue(dr, scriptedTranslations, savedTranslations);
                            }
                            int fixedWidth = 0;
                            if (col.FixedWidth.HasValue) fixedWidth = col.FixedWidth.Value;
                            line += format(value, fixedWidth);
                        }
                        sw.WriteLine(line);
                        if (RowExported != null)
                        {
                            RowExportedEventArgs rea = new RowExportedEventArgs();
                            rea.ExportedRow = line;
                            rea.Row = dr;
                            rea.RowIndex = rowIndex;
                            RowExported(new Object(), rea);
                        }
                        rowIndex++;
                    }
                }
            }
            // Called only after the using block has closed the writer.
            FileSecurity.AdjustReadWriteFile(fileName);
        }
        /// <summary>
        /// Trims the input, then pads or truncates it to exactly length characters. With length 5,
        /// "  Hello World " gives Hello and "Ab" gives Ab plus three spaces; a length of 0 or less
        /// gives an empty string.
        /// </summary>
        private string format(string input, int length)
        {
            string returnValue = "";
            input = input.Trim();
            foreach (char c in input)
            {
                // The loop still visits every character but stops appending once the width is
                // reached.
                if (returnValue.Length < length)
                {
                    returnValue += c.ToString();
                }
            }
            while (returnValue.Length < length)
            {
                returnValue += " ";
            }
            return returnValue;
        }
        public event EventHandler<RowExportedEventArgs> RowExported;
    }
}

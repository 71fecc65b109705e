/*
 * Writes a DataTable to a text file as qualified, delimited lines, one per row, with an optional
 * header line of output column names. ExportFileColumns supplies the columns, either every source
 * column or the configured list, in that order. Each column's mapping produces its value, which is
 * wrapped in the qualifier and followed by the delimiter. The final delimiter is then cut from
 * each line. After every row, the RowExported event receives the written text.
 */
using System;
using System.IO;
using System.Data;
using System.Collections.Generic;

namespace PriraVik.DataHelper.ExportSource
{
    public class DelimitedDataTableExport : IExportDataTable
    {
        public void ExportFile(DataTable source, ExportFileSettings settings, string fileName, List<PriraVik.DataHelper.Translation.CustomTranslation> scriptedTranslations, List<PriraVik.DataHelper.Translation.SavedTranslation> savedTranslations)
        {
            string qualifier = settings.DelimitedFile.Qualifier;
            string delimeter = settings.DelimitedFile.Delimiter;
            // The keyword TAB, in any letter case, stands for a tab character; any other text is
            // used literally, so a delimiter may be several characters long.
            if (delimeter.ToUpper() == "TAB") { delimeter = "\t"; }
            List<ExportColumn> columns = ExportFileColumns.Columns(source, settings);
            using (StreamWriter sw = new StreamWriter(fileName, false))
            {
                if (settings.ColumnHeaders && columns.Count > 0)
                {
                    string colHeader = "";
                    foreach (ExportColumn col in columns)
                    {
                        colHeader += qualifier + (col.Mapping == null ? "" : col.Mapping.OutputColumnName) + qualifier + delimeter;
                    }
                    // Removes the trailing delimiter: with qualifier ' and delimiter , the columns
                    // A and B give 'A','B'.
                    colHeader = colHeader.Substring(0, colHeader.Length - delimeter.Length);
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
                            // Filler columns and columns without a mapping still take a slot,
                            // written as an empty qualified field such as ''.
                            if (col.FillerColumn || col.Mapping == null) {
                                value = "";
                            }
                            else
                            {
                                value = col.Mapping.GetValue(dr, scriptedTranslations, savedTranslations);
                            }
                            line += qualifier + value + qualifier + delimeter;
                        }
                        line = line.Substring(0, line.Length - delimeter.Length);
                        sw.WriteLine(line);
                        if (RowExported != null)
                        {
                            RowExportedEventArgs rea = new RowExportedEventArgs();
                            rea.ExportedRow = line;
                            rea.Row = dr;
                            // RowIndex counts data rows from 0, and the header line is not
                            // counted.
                            rea.RowIndex = rowIndex;
                            RowExported(new Object(), rea);
                        }
                        rowIndex++;
                    }
                }
            }
            // Runs after the using block, so the writer has already closed the file.
            FileSecurity.AdjustReadWriteFile(fileName);
        }
        public event EventHandler<RowExportedEventArgs> RowExported;
    }
}

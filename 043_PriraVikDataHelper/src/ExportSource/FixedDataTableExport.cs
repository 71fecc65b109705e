/*
 * Writes a DataTable as a fixed-width text file. Each column's value is trimmed, cut or
 * right-padded with spaces to its FixedWidth, and the pieces are concatenated without separators.
 * An optional header line formats the output column names the same way, so names line up with the
 * data. After each row is written, RowExported receives the line, the source row and its
 * zero-based index.
 */
using System;
using System.Collections.Generic;

using System.Data;

using PriraVik.DataHelper.Translation;

namespace PriraVik.DataHelper.ExportSource
{
    public class FixedDataTableExport : IExportDataTable
    {
        #region IExportDataTable Members

        public event EventHandler<RowExportedEventArgs> RowExported;

        public void ExportFile(DataTable source, ExportFileSettings settings, string fileName, List<CustomTranslation> scriptedTranslations, List<SavedTranslation> savedTranslations)
        {
            using (System.IO.StreamWriter file = new System.IO.StreamWriter(fileName, false))
            {
                List<ExportColumn> cols = ExportFileColumns.Columns(source, settings);

                // write columns
                if (settings.ColumnHeaders && cols.Count > 0)
                {
                    string header = "";

                    foreach (ExportColumn col in cols)
                    {
                        int length = 0;
                        // A column with no FixedWidth gets width 0 and contributes nothing to the
                        // line.
                        if (col.FixedWidth != null)
                        {
                            length = (int)col.FixedWidth;
                        }

                 
                            header += format(col.Mapping == null ? "" : col.Mapping.OutputColumnName, length);
                    }

                    file.WriteLine(header);
                }
                
                int rowIndex = 0;

                // A null source yields just the header, if one was requested.
                if (source != null)
                {
                    foreach (DataRow row in source.Rows)
                    {
                        string values = "";


                        foreach (ExportColumn col in cols)
                        {
                            string val = "";

                            // Filler and unmapped columns write a run of spaces as wide as the
                            // column.
                            if (col.FillerColumn || col.Mapping == null)
                            {
                                // filler, set to blank
                                val = "";
                            }
                            else
                            {
                                val = col.Mapping.GetValue(row, scriptedTranslations,savedTranslations);
                            }

                            int length = 0;
                            if (col.FixedWidth != null) 
                            {
                                length = (int)col.FixedWidth;
                            }
                            val = format(val,length);

                            values += val;
                        }

                        // Lines have no delimiter, so readers rely on the widths alone to split
                        // fields.
                        file.WriteLine(values);

                        if (RowExported != null)
                        {
                            RowExportedEventArgs e = new RowExportedEventArgs();
                            e.ExportedRow = values;
                            e.Row = row;
                            e.RowIndex = rowIndex;
                            RowExported(new Object(), e);
                        }

                        rowIndex++;
                    }
                }
             }

            // some export files were giving write protected errors
            FileSecurity.AdjustReadWriteFile(fileName);

        }
        #endregion

        /// <summary>
        /// Trims the input, keeps at most length characters, then pads with spaces on the right.
        /// With width 4, '  ABCDEF ' becomes 'ABCD' and 'AB' becomes 'AB  '. A zero or negative
        /// length gives an empty string.
        /// </summary>
        private string format(string input, int length)
        {
            string ret = "";

            input = input.Trim();

            foreach (Char c in input)
            {
                if (ret.Length < length)
                {
                    ret += c;
                }
            }

            while (ret.Length < length)
            {
                ret += " ";
            }

            return ret;
        }
    }
}

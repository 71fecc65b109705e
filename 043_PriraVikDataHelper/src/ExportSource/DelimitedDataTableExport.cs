/*
 * Writes a DataTable to a delimited text file, one line per source row, with an optional header
 * line of output column names. Columns come from ExportFileColumns and each cell value comes from
 * its TranslationMapping. Every value is wrapped in the qualifier and joined by the delimiter.
 * After each data line is written, RowExported is raised with the line text, the source row and
 * its zero-based index.
 */
using System;
using System.Collections.Generic;

using System.Data;
using PriraVik.DataHelper.Translation;

namespace PriraVik.DataHelper.ExportSource
{
  public  class DelimitedDataTableExport : IExportDataTable
    {
        #region IExportDataTable Members

        public event EventHandler<RowExportedEventArgs> RowExported;

        public void ExportFile(DataTable source, ExportFileSettings settings, string fileName,List<CustomTranslation> scriptedTranslations, List<SavedTranslation> savedTranslations)
        {
            string qualifier = settings.DelimitedFile.Qualifier;

            string delimiter = settings.DelimitedFile.Delimiter;

            // The word TAB in any letter case stands for a tab character; any other delimiter text
            // is used as given.
            if (delimiter.ToUpper() == "TAB")
            {
                delimiter = "\t";
            }

            List<ExportColumn> columns = ExportFileColumns.Columns(source, settings);

            // Passing false overwrites any existing file rather than appending to it.
            using (System.IO.StreamWriter file = new System.IO.StreamWriter(fileName, false))
            {                    
                    // Headers are skipped when there are no columns, which also keeps the trim
                    // below from running on an empty string.
                    if (settings.ColumnHeaders && columns.Count > 0)
                    {

                        string header = "";

                        foreach (ExportColumn column in columns)
                        {
                          header +=  qualifier + (column.Mapping == null ? "" : column.Mapping.OutputColumnName) + qualifier + delimiter;
                        }

                        //remove last delimiter
                        header = header.Substring(0, header.Length - delimiter.Length);

                        file.WriteLine(header);
                    }
                    
                    int rowIndex = 0;
                    
                    // A null source still produces a file, holding only the header if one was
                    // requested.
                    if (source != null)
                    {
                        foreach (DataRow row in source.Rows)
                        {                                                                                       

                            string line = "";
                        

                            foreach (ExportColumn column in columns)
                            {
                                string val = "";

                                // Filler columns and columns without a mapping keep their position
                                // but emit an empty qualified value.
                                if (column.FillerColumn || column.Mapping == null)
                                {
                                    // something screwed up set default val to blank
                                    val = "";
                                }
                                else
                                {
                                    val = column.Mapping.GetValue(row,scriptedTranslations,savedTranslations);
                                }

                                line += qualifier + val + qualifier + delimiter;

                            }
                            
                            //remove last delimiter
                            line = line.Substring(0, line.Length - delimiter.Length);

                            // With qualifier ' and delimiter , the values A and B build 'A','B',
                            // and removing the trailing delimiter gives 'A','B'.
                            file.WriteLine(line);

                            if (RowExported != null)
                            {
                                RowExportedEventArgs e = new RowExportedEventArgs();
                                e.ExportedRow = line;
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

    }
}

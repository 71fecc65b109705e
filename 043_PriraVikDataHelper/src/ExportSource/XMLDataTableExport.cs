/*
 * Builds an in-memory DataTable named "Data" with one column per distinct output name, fills one
 * row per source row from the column mappings, and saves it with DataTable.WriteXml. Each row also
 * yields a backtick-quoted, comma-joined string, which is passed to RowExported with the source
 * row and its zero-based index. Nothing is written until every row has been read;
 * FileSecurity.AdjustReadWriteFile then runs on the file.
 */
using System.Collections.Generic;
using System.Data;
using PriraVik.DataHelper.Translation;

namespace PriraVik.DataHelper.ExportSource
{
    public class XMLDataTableExport : IExportDataTable
    {
        #region IExportDataTable Members
        public event System.EventHandler<RowExportedEventArgs> RowExported;
        public void ExportFile(DataTable source, ExportFileSettings settings, string fileName, List<Translation.CustomTranslation> scriptedTranslations, List<SavedTranslation> savedTranslations)
        {
            string quotingChar = "`";
            string delimiter = ",";

            List<ExportColumn> cols = ExportFileColumns.Columns(source, settings);
            DataTable xmlDataSource = new DataTable("Data");
            // Parallel to cols by position: entry i holds the XML column for cols[i], or null when
            // an earlier entry already claimed that name, so both lists always have the same
            // length.
            List<System.Data.DataColumn> xmlColumns = new List<System.Data.DataColumn>();

            foreach (var col in cols)
            {
                // Columns that share an output name become a single XML column that keeps the
                // value of the first entry in cols with that name; later ones are skipped.
                if (!xmlDataSource.Columns.Contains(col.Mapping.OutputColumnName))
                {
                    xmlColumns.Add(xmlDataSource.Columns.Add(col.Mapping.OutputColumnName));
                }
                else
                {
                    xmlColumns.Add(null);
                }
            }
            if (source != null)
            {
                int rowExportIndex = 0;
                foreach (DataRow row in source.Rows)
                {
                    List<string> values = new List<string>();

                    string exportedRow = "";
                    DataRow newRow = xmlDataSource.NewRow();
                    foreach (var col in cols)
                    {
                        string value = "";

                        if (col.FillerColumn || col.Mapping == null)
                        {
                            value = "";
                        }
                        else
                        {
                            value = col.Mapping.GetValue(row, scriptedTranslations, savedTranslations);
                        }
                        exportedRow += quotingChar + value + quotingChar + delimiter;
                        values.Add(value);
                        // values.Count - 1 is col's position in cols, so it indexes xmlColumns.
                        // With names A, B, A, the third value is added to values but skipped for
                        // the row. Filler columns still take a slot, which keeps the positions
                        // aligned.
                        if (xmlColumns[values.Count - 1] != null)
                        {
                            newRow[xmlColumns[values.Count - 1]] = value;
                        }
                    }
                    // Every source row adds a row here, even one whose values are all empty.
                    xmlDataSource.Rows.Add(newRow);

                    if (RowExported != null)
                    {
                        RowExportedEventArgs e = new RowExportedEventArgs();
                        e.ExportedRow = exportedRow.Substring(0, exportedRow.Length - delimiter.Length);
                        e.Row = row;
                        e.RowIndex = rowExportIndex;
                        RowExported(new object(), e);
                    }
                    rowExportIndex++;
                }
            }
            // When source is null, no rows are added before the table is written.
            xmlDataSource.WriteXml(fileName);
            FileSecurity.AdjustReadWriteFile(fileName);
        }
        #endregion
    }
}

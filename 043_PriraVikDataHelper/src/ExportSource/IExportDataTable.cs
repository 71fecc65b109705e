/*
 * Declares the payload that exporters pass to RowExported handlers, and an exporter that writes
 * the selected columns to an XML file. XMLDataTableExport copies each source row's mapped values
 * into a new table of string columns named "Data" and serializes it with DataTable.WriteXml. It
 * raises RowExported for each row, using the same quoted line format as the HTML exporter.
 */
using System;
using System.Data;
using System.Collections.Generic;
using PriraVik.DataHelper.Translation;

namespace PriraVik.DataHelper.ExportSource
{
    public class RowExportedEventArgs : System.EventArgs
    {
        /// <summary>
        /// The text that was exported to the output file for the row
        /// </summary>
        public string ExportedRow { get; set; }
        /// <summary>
        /// The DataRow that was converted and exported
        /// </summary>
        public DataRow Row { get; set; }
        /// <summary>
        /// The rowindex of the row that was exported
        /// </summary>
        public int RowIndex { get; set; }

        /// <summary>
        /// Defaults of an empty line, no row and index -1 mark an instance that no exporter has
        /// filled yet.
        /// </summary>
        public RowExportedEventArgs()
        {
            ExportedRow = "";
            Row = null;
            RowIndex = -1;
        }
    }
    
    
    /// <summary>
    /// A classs that implements the interface IExportDataTable
    /// </summary>
    public class XMLDataTableExport : IExportDataTable
    {

        public event EventHandler<RowExportedEventArgs> RowExported;
        
        /// <summary>
        /// Export a datatable to an XML file
        /// </summary>
        public void ExportFile(DataTable source, ExportFileSettings settings, string fileName, List<CustomTranslation> scriptedTranslations, List<SavedTranslation> savedTranslations)
        {
            char c = '`';
            char d = ',';
            List<ExportColumn> Columns = ExportFileColumns.Columns(source, settings);
            // Columns added by name alone are string-typed, and WriteXml uses the table name
            // "Data" as the element name for each row.
            System.Data.DataTable ExportTable = new System.Data.DataTable("Data");
            List<ExportColumn> DupColumns = new List<ExportColumn>();
            // Only the first column with a given output name becomes a table column; later ones
            // are recorded in DupColumns. For columns Name, Code, Name the table has Name and
            // Code, and the third value is left out of the XML row but still appears in the event
            // line.
            foreach (ExportColumn col in Columns)
            { 
                if (!ExportTable.Columns.Contains(col.Mapping.OutputColumnName))
                {
                    ExportTable.Columns.Add(col.Mapping.OutputColumnName);
                }
                else
                {
                    DupColumns.Add(col);
                }
            }

            if (source != null)
            {
                int idx = 0;
                foreach (DataRow row in source.Rows)
                {
                    System.Collections.Generic.List<string> NewRow = new System.Collections.Generic.List<string>();
                    string Line = "";
                    foreach (ExportColumn column in Columns)
                    {
                        string value = "";
                        if (column.FillerColumn || column.Mapping == null)
                        {
                            value = "";
                        }
                        else
                        {
                            value = column.Mapping.GetValue(row, scriptedTranslations, savedTranslations);
                        }
                        Line = Line + c + value + c + d;
                        // Skipping duplicates keeps the value array the same length and order as
                        // the table's columns, which Rows.Add relies on.
                        if (!DupColumns.Contains(column))
                        {
                            NewRow.Add(value);
                        }
                    }
                    ExportTable.Rows.Add(NewRow.ToArray());
                    if (RowExported != null)
                    {
                        RowExportedEventArgs RowExportedEvent = new RowExportedEventArgs();
                        RowExportedEvent.ExportedRow = Line.Substring(0, Line.Length - d.ToString().Length);
                        RowExportedEvent.Row = row;
                        RowExportedEvent.RowIndex = idx;
                        RowExported(new object(), RowExportedEvent);
                    }
                    idx++;
                }
            }
            // WriteXml writes the whole table at once after all rows are collected, replacing any
            // existing file.
            ExportTable.WriteXml(fileName);
            FileSecurity.AdjustReadWriteFile(fileName);
        }
    }
}

/*
 * Writes a DataTable to disk as an HTML table wrapped in spreadsheet-specific markup, so the file
 * can be opened as a worksheet. ExportFile gets its column list from ExportFileColumns.Columns and
 * writes the fixed prologue from HTMLHeader. It then writes an optional header row and one table
 * row per source row with alternating backgrounds, and closes the tags the prologue opened. For
 * each HTML row it also builds a plain line of the same values, quoted and comma-separated, and
 * hands it to RowExported handlers. Once the writer is closed, FileSecurity.AdjustReadWriteFile
 * widens the file's permissions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using PriraVik.DataHelper.Translation;
using System.Text;

namespace PriraVik.DataHelper.ExportSource
{  
    
    /// <summary>
    /// A class to export a datatable to an excel XLS file
    /// </summary>
    public class HTMLDataTableExport : IExportDataTable
    {
        /// <summary>
        /// Raised once per data row, after that row's HTML has been written, with a 0-based row
        /// index; the header row never raises it.
        /// </summary>
        public event EventHandler<RowExportedEventArgs> RowExported;
        
        /// <summary>
        /// Builds the fixed document prologue again on every read. It holds the spreadsheet
        /// namespaces, a UTF-8 meta tag, worksheet and print settings, and the style classes the
        /// cells use; xl26 gives header cells white text on navy. It ends by opening the html, body
        /// and table elements, which ExportFile closes after the last row, so the two must change
        /// together. Each fragment ends with a bare carriage return rather than a CRLF pair.
        /// </summary>
        private string HTMLHeader
        {
            get
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append("<html xmlns:o=\"urn:schemas-microsoft-com:office:office\"").Append("\r");
                sb.Append("xmlns:x=\"urn:schemas-microsoft-com:office:excel\"").Append("\r");
                sb.Append("xmlns=\"http://www.w3.org/TR/REC-html40\">").Append("\r");
                sb.Append("<head>").Append("\r");
                sb.Append("<meta http-equiv=Content-Type content=\"text/html; charset=utf-8\">").Append("\r");
                sb.Append("<meta name=ProgId content=Excel.Sheet>").Append("\r");
                sb.Append("<meta name=Generator content=\"Microsoft Excel 9\">").Append("\r");
                sb.Append("<link rel=File-List href=\"./test_files/filelist.xml\">").Append("\r");
                sb.Append("<link rel=Edit-Time-Data href=\"./test_files/editdata.mso\">").Append("\r");
                sb.Append("<link rel=OLE-Object-Data href=\"./test_files/oledata.mso\">").Append("\r");
                sb.Append("<!--[if gte mso 9]><xml>").Append("\r");
                sb.Append(" <o:DocumentProperties>").Append("\r");
                sb.Append("  <o:Author>exportuser</o:Author>").Append("\r");
                sb.Append("  <o:LastAuthor>exportuser</o:LastAuthor>").Append("\r");
                sb.Append("  <o:Created>2008-10-01T19:51:58Z</o:Created>").Append("\r");
                sb.Append("  <o:LastSaved>2008-10-01T19:51:58Z</o:LastSaved>").Append("\r");
                sb.Append("  <o:Company>Example Company</o:Company>").Append("\r");
                sb.Append("  <o:Version>9.6926</o:Version>").Append("\r");
                sb.Append(" </o:DocumentProperties>").Append("\r");
                sb.Append(" <o:OfficeDocumentSettings>").Append("\r");
                sb.Append("  <o:DownloadComponents/>").Append("\r");
                sb.Append("  <o:LocationOfComponents HRef=\"file:C:\\Office%202000%20CD\\msowc.cab\"/>").Append("\r");
                sb.Append(" </o:OfficeDocumentSettings>").Append("\r");
                sb.Append("</xml><![endif]-->").Append("\r");
                sb.Append("<style>").Append("\r");
                sb.Append("<!--table").Append("\r");
                sb.Append("\t{mso-displayed-decimal-separator:\"\\.\";").Append("\r");
                sb.Append("\tmso-displayed-thousand-separator:\"\\,\";}").Append("\r");
                sb.Append("@page").Append("\r");
                sb.Append("\t{margin:1.0in .75in 1.0in .75in;").Append("\r");
                sb.Append("\tmso-header-margin:.5in;").Append("\r");
                sb.Append("\tmso-footer-margin:.5in;}").Append("\r");
                sb.Append("tr").Append("\r");
                sb.Append("\t{mso-height-source:auto;}").Append("\r");
                sb.Append("col").Append("\r");
                sb.Append("\t{mso-width-source:auto;}").Append("\r");
                sb.Append("br").Append("\r");
                sb.Append("\t{mso-data-placement:same-cell;}").Append("\r");
                sb.Append(".style0").Append("\r");
                sb.Append("\t{mso-number-format:General;").Append("\r");
                sb.Append("\ttext-align:general;").Append("\r");
                sb.Append("\tvertical-align:bottom;").Append("\r");
                sb.Append("\twhite-space:nowrap;").Append("\r");
                sb.Append("\tmso-rotate:0;").Append("\r");
                sb.Append("\tmso-background-source:auto;").Append("\r");
                sb.Append("\tmso-pattern:auto;").Append("\r");
                sb.Append("\tcolor:windowtext;").Append("\r");
                sb.Append("\tfont-size:10.0pt;").Append("\r");
                sb.Append("\tfont-weight:400;").Append("\r");
                sb.Append("\tfont-style:normal;").Append("\r");
                sb.Append("\ttext-decoration:none;").Append("\r");
                sb.Append("\tfont-family:Arial;").Append("\r");
                sb.Append("\tmso-generic-font-family:auto;").Append("\r");
                sb.Append("\tmso-font-charset:0;").Append("\r");
                sb.Append("\tborder:none;").Append("\r");
                sb.Append("\tmso-protection:locked visible;").Append("\r");
                sb.Append("\tmso-style-name:Normal;").Append("\r");
                sb.Append("\tmso-style-id:0;}").Append("\r");
                sb.Append("td").Append("\r");
                sb.Append("\t{mso-style-parent:style0;").Append("\r");
                sb.Append("\tpadding-top:1px;").Append("\r");
                sb.Append("\tpadding-right:1px;").Append("\r");
                sb.Append("\tpadding-left:1px;").Append("\r");
                sb.Append("\tmso-ignore:padding;").Append("\r");
                sb.Append("\tcolor:windowtext;").Append("\r");
                sb.Append("\tfont-size:10.0pt;").Append("\r");
                sb.Append("\tfont-weight:400;").Append("\r");
                sb.Append("\tfont-style:normal;").Append("\r");
                sb.Append("\ttext-decoration:none;").Append("\r");
                sb.Append("\tfont-family:Arial;").Append("\r");
                sb.Append("\tmso-generic-font-family:auto;").Append("\r");
                sb.Append("\tmso-font-charset:0;").Append("\r");
                sb.Append("\tmso-number-format:General;").Append("\r");
                sb.Append("\ttext-align:general;").Append("\r");
                sb.Append("\tvertical-align:bottom;").Append("\r");
                sb.Append("\tborder:none;").Append("\r");
                sb.Append("\tmso-background-source:auto;").Append("\r");
                sb.Append("\tmso-pattern:auto;").Append("\r");
                sb.Append("\tmso-protection:locked visible;").Append("\r");
                sb.Append("\twhite-space:nowrap;").Append("\r");
                sb.Append("\tmso-rotate:0;}").Append("\r");
                sb.Append(".xl24").Append("\r");
                sb.Append("\t{mso-style-parent:style0;").Append("\r");
                sb.Append("\tmso-number-format:\"Short Date\";}").Append("\r");
                sb.Append(".xl25").Append("\r");
                sb.Append("\t{mso-style-parent:style0;").Append("\r");
                sb.Append("\tmso-number-format:0;}").Append("\r");
                sb.Append(".xl26").Append("\r");
                sb.Append("\t{mso-style-parent:style0;").Append("\r");
                sb.Append("\tcolor:white;").Append("\r");
                sb.Append("\tfont-family:Arial, sans-serif;").Append("\r");
                sb.Append("\tfont-size:12.0pt;").Append("\r");
                sb.Append("\tmso-font-charset:0;").Append("\r");
                sb.Append("\tbackground:navy;").Append("\r");
                sb.Append("\tmso-pattern:auto none;}").Append("\r");
                sb.Append(".xl27").Append("\r");
                sb.Append("\t{mso-style-parent:style0;").Append("\r");
                sb.Append("\tcolor:white;").Append("\r");
                sb.Append("\tfont-family:Arial, sans-serif;").Append("\r");
                sb.Append("\tmso-font-charset:0;").Append("\r");
                sb.Append("\tmso-number-format:0;").Append("\r");
                sb.Append("\tbackground:navy;").Append("\r");
                sb.Append("\tmso-pattern:auto none;}").Append("\r");
                sb.Append("-->").Append("\r");
                sb.Append("</style>").Append("\r");
                sb.Append("<!--[if gte mso 9]><xml>").Append("\r");
                sb.Append(" <x:ExcelWorkbook>").Append("\r");
                sb.Append("  <x:ExcelWorksheets>").Append("\r");
                sb.Append("   <x:ExcelWorksheet>").Append("\r");
                sb.Append("    <x:Name>test</x:Name>").Append("\r");
                sb.Append("    <x:WorksheetOptions>").Append("\r");
                sb.Append("     <x:Print>").Append("\r");
                sb.Append("      <x:ValidPrinterInfo/>").Append("\r");
                sb.Append("      <x:HorizontalResolution>-1</x:HorizontalResolution>").Append("\r");
                sb.Append("      <x:VerticalResolution>0</x:VerticalResolution>").Append("\r");
                sb.Append("     </x:Print>").Append("\r");
                sb.Append("     <x:Selected/>").Append("\r");
                sb.Append("     <x:Panes>").Append("\r");
                sb.Append("      <x:Pane>").Append("\r");
                sb.Append("       <x:Number>3</x:Number>").Append("\r");
                sb.Append("       <x:ActiveRow>4</x:ActiveRow>").Append("\r");
                sb.Append("       <x:ActiveCol>1</x:ActiveCol>").Append("\r");
                sb.Append("      </x:Pane>").Append("\r");
                sb.Append("     </x:Panes>").Append("\r");
                sb.Append("     <x:ProtectContents>False</x:ProtectContents>").Append("\r");
                sb.Append("     <x:ProtectObjects>False</x:ProtectObjects>").Append("\r");
                sb.Append("     <x:ProtectScenarios>False</x:ProtectScenarios>").Append("\r");
                sb.Append("    </x:WorksheetOptions>").Append("\r");
                sb.Append("   </x:ExcelWorksheet>").Append("\r");
                sb.Append("  </x:ExcelWorksheets>").Append("\r");
                sb.Append("  <x:WindowHeight>10125</x:WindowHeight>").Append("\r");
                sb.Append("  <x:WindowWidth>19020</x:WindowWidth>").Append("\r");
                sb.Append("  <x:WindowTopX>120</x:WindowTopX>").Append("\r");
                sb.Append("  <x:WindowTopY>120</x:WindowTopY>").Append("\r");
                sb.Append("  <x:ProtectStructure>False</x:ProtectStructure>").Append("\r");
                sb.Append("  <x:ProtectWindows>False</x:ProtectWindows>").Append("\r");
                sb.Append(" </x:ExcelWorkbook>").Append("\r");
                sb.Append("</xml><![endif]-->").Append("\r");
                sb.Append("</head>").Append("\r");
                sb.Append("<body link=blue vlink=purple>").Append("\r");
                sb.Append("<table x:str border=1>").Append("\r");
                return sb.ToString();
            }

        }

        /// <summary>
        /// Exports a datatable to disk
        /// </summary>
        /// <param name="fileName">Filename to export to</param>
        public void ExportFile(DataTable source, 
            ExportFileSettings settings, 
            string fileName, List<CustomTranslation> scriptedTranslations, List<SavedTranslation> savedTranslations)
        {
            // The column list is fixed before any output, so every row, header included, gets
            // exactly one cell per entry and the columns stay aligned.
            List<ExportColumn> Columns = ExportFileColumns.Columns(source, settings);
            // Passing false overwrites any existing file. The using block must end before
            // AdjustReadWriteFile runs, so the file is closed when its permissions change.
            // StreamWriter's default UTF-8 encoding matches the charset declared in the prologue.
            using (StreamWriter sw = new StreamWriter(fileName, false))
            {
                // c quotes and d separates values in the event line only; values "a" and "b" build
                // "`a`,`b`,", and the trailing separator is cut before the event is raised.
                char c = '`';
                char d = ',';
                // WriteLine adds a newline after the prologue; the property is read once per
                // export even though it rebuilds the text on every access.
                sw.WriteLine(HTMLHeader);
                // The header row is written only when the settings ask for it and at least one
                // column exists; otherwise the table starts directly with data rows.
                if (settings.ColumnHeaders && Columns.Count > 0)
                {
                    StringBuilder HeaderList = new StringBuilder();
                    // A col element for each column comes before the header row, so the table
                    // declares as many columns as it has cells.
                    foreach (ExportColumn col in Columns)
                    {
                        HeaderList.Append("<col>").Append("\r");
                    }
                    HeaderList.Append("<tr>").Append("\r");
                    foreach (ExportColumn col in Columns)
                    {
                        // A column without a mapping makes Mapping.OutputColumnName throw; the
                        // catch writes an empty header cell instead, so the header keeps one cell
                        // per column. Names are padded with two spaces on each side.
                        try
                        {
                            HeaderList.Append("<td class='xl26'>").Append("  " + col.Mapping.OutputColumnName + "  ").Append("</td>").Append("\r");
                        }
                        catch (Exception)
                        {
                            HeaderList.Append("<td class='xl26'>").Append("").Append("</td>").Append("\r");
                        }
                    }
                    HeaderList.Append("</tr>").Append("\r");
                    sw.WriteLine(HeaderList.ToString());
                }
                // A null source yields a file with only the prologue, the optional header and the
                // closing tags.
                if (source != null)
                {
                    // idx is 0-based and passed as RowIndex; the database reader's RowRead, by
                    // contrast, starts counting at 1.
                    int idx = 0;
                    // Alternate starts false, so the first data row is white, the second
                    // whitesmoke, and so on.
                    bool Alternate = false;
                    foreach (DataRow row in source.Rows)
                    {
                        System.Text.StringBuilder ExportedRow;
                        // Line and ExportedRow are rebuilt for every row; Line exists only to feed
                        // RowExported.
                        string Line = "";
                        ExportedRow = new System.Text.StringBuilder();

                        if (Alternate)
                        {
                            ExportedRow.Append("<tr bgcolor='whitesmoke'>").Append("\r");
                        }
                        else
                        {
                            ExportedRow.Append("<tr bgcolor='white'>").Append("\r");
                        }
                        // Flipped after each row's opening tag, so the colour alternates whatever
                        // the row contains.
                        Alternate = !Alternate;
                        foreach (ExportColumn column in Columns)
                        {
                            string value = "";
                            // Filler columns, and any column without a mapping, export an empty
                            // string so later values stay under their headers.
                            if (column.FillerColumn || column.Mapping == null)
                            {
                                value = "";
                            }
                            else
                            {
                                // The mapping computes the cell text from the row, given both
                                // translation lists.
                                value = column.Mapping.GetValue(row, scriptedTranslations, savedTranslations);
                            }
                            // The event line keeps the raw value. The HTML cell gets it
                            // HTML-encoded, so "A&B" is written as "A&amp;B" and a "<" cannot open
                            // a tag.
                            Line = Line + c + value + c + d;
                            ExportedRow.Append("<td>").Append(System.Net.WebUtility.HtmlEncode(value)).Append("</td>").Append("\r");
                            
                        }
                        ExportedRow.Append("</tr>").Append("\r");
                        // Each row is written as soon as it is built, so memory use does not grow
                        // with the row count.
                        sw.WriteLine(ExportedRow.ToString());
                        // Handlers are invoked only if any are subscribed. The sender passed is a
                        // fresh object, not this exporter, so handlers cannot use it to identify
                        // the source.
                        if (RowExported != null)
                        {
                            RowExportedEventArgs RowExportedEvent = new RowExportedEventArgs();
                            // Removes the final separator; with three columns holding 1, 2 and 3
                            // the event line is "`1`,`2`,`3`".
                            RowExportedEvent.ExportedRow = Line.Substring(0, Line.Length - d.ToString().Length);
                            RowExportedEvent.Row = row;
                            RowExportedEvent.RowIndex = idx;
                            RowExported(new object(), RowExportedEvent);
                        }
                        idx++;
                    }
                }
                // Closes the table, body and html elements that HTMLHeader opened.
                sw.WriteLine("</table>");
                sw.WriteLine("</body>");
                sw.WriteLine("</html>");
            }
            // Runs after the writer is disposed. Permission failures are swallowed inside that
            // method, so this step never turns a finished export into an error.
            FileSecurity.AdjustReadWriteFile(fileName);
        }

       
    }


}

/*
 * Writes a DataTable to a file as an HTML table that Excel can open as a worksheet, and raises an
 * event for each row. ExportFile asks ExportFileColumns for the output columns and writes the
 * Office HTML preamble from HTMLHeader. It then writes an optional header row, one striped <tr>
 * per source row with HTML-encoded values from each column mapping, and the closing tags.
 * Alongside each HTML row it builds a backtick-quoted, comma-separated copy of the same values,
 * which only RowExported handlers receive. The file is closed before
 * FileSecurity.AdjustReadWriteFile is called on it.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using PriraVik.DataHelper.Translation;

namespace PriraVik.DataHelper.ExportSource
{
    public class HTMLDataTableExport : IExportDataTable
    {
        /// <summary>
        /// Rebuilt on every read. It holds the whole preamble up to and including the opening
        /// &lt;table&gt; tag, which ExportFile must close after the rows. Each piece ends with a
        /// bare carriage return, while WriteLine adds the system newline only after the whole
        /// block.
        /// </summary>
        private string HTMLHeader
        {
            get
            {
                StringBuilder header = new StringBuilder();
                header.Append("<html xmlns:o=\"urn:schemas-microsoft-com:office:office\"").Append("\r");
                header.Append("xmlns:x=\"urn:schemas-microsoft-com:office:excel\"").Append("\r");
                header.Append("xmlns=\"http://www.w3.org/TR/REC-html40\">").Append("\r");
                header.Append("<head>").Append("\r");
                header.Append("<meta http-equiv=Content-Type content=\"text/html; charset=utf-8\">").Append("\r");
                header.Append("<meta name=ProgId content=Excel.Sheet>").Append("\r");
                header.Append("<meta name=Generator content=\"Microsoft Excel 9\">").Append("\r");
                header.Append("<link rel=File-List href=\"./test_files/filelist.xml\">").Append("\r");
                header.Append("<link rel=Edit-Time-Data href=\"./test_files/editdata.mso\">").Append("\r");
                header.Append("<link rel=OLE-Object-Data href=\"./test_files/oledata.mso\">").Append("\r");
                // This conditional comment is an ordinary HTML comment to browsers, so only Office
                // 9 and later read the document properties inside it.
                header.Append("<!--[if gte mso 9]><xml>").Append("\r");
                header.Append(" <o:DocumentProperties>").Append("\r");
                header.Append("  <o:Author>fedexuser</o:Author>").Append("\r");
                header.Append("  <o:LastAuthor>fedexuser</o:LastAuthor>").Append("\r");
                header.Append("  <o:Created>2008-10-01T19:51:58Z</o:Created>").Append("\r");
                header.Append("  <o:LastSaved>2008-10-01T19:51:58Z</o:LastSaved>").Append("\r");
                header.Append("  <o:Company>PriraVik Services</o:Company>").Append("\r");
                header.Append("  <o:Version>9.6926</o:Version>").Append("\r");
                header.Append(" </o:DocumentProperties>").Append("\r");
                header.Append(" <o:OfficeDocumentSettings>").Append("\r");
                header.Append("  <o:DownloadComponents/>").Append("\r");
                header.Append("  <o:LocationOfComponents HRef=\"file:C:\\Office%202000%20CD\\msowc.cab\"/>").Append("\r");
                header.Append(" </o:OfficeDocumentSettings>").Append("\r");
                header.Append("</xml><![endif]-->").Append("\r");
                // The CSS sits inside an HTML comment within <style>. The mso- properties set
                // Excel number formats and layout, and the td rule makes every cell inherit the
                // Normal style defined by .style0.
                header.Append("<style>").Append("\r");
                header.Append("<!--table").Append("\r");
                header.Append("\t{mso-displayed-decimal-separator:\"\\.\";").Append("\r");
                header.Append("\tmso-displayed-thousand-separator:\"\\,\";}").Append("\r");
                header.Append("@page").Append("\r");
                header.Append("\t{margin:1.0in .75in 1.0in .75in;").Append("\r");
                header.Append("\tmso-header-margin:.5in;").Append("\r");
                header.Append("\tmso-footer-margin:.5in;}").Append("\r");
                header.Append("tr").Append("\r");
                header.Append("\t{mso-height-source:auto;}").Append("\r");
                header.Append("col").Append("\r");
                header.Append("\t{mso-width-source:auto;}").Append("\r");
                header.Append("br").Append("\r");
                header.Append("\t{mso-data-placement:same-cell;}").Append("\r");
                header.Append(".style0").Append("\r");
                header.Append("\t{mso-number-format:General;").Append("\r");
                header.Append("\ttext-align:general;").Append("\r");
                header.Append("\tvertical-align:bottom;").Append("\r");
                header.Append("\twhite-space:nowrap;").Append("\r");
                header.Append("\tmso-rotate:0;").Append("\r");
                header.Append("\tmso-background-source:auto;").Append("\r");
                header.Append("\tmso-pattern:auto;").Append("\r");
                header.Append("\tcolor:windowtext;").Append("\r");
                header.Append("\tfont-size:10.0pt;").Append("\r");
                header.Append("\tfont-weight:400;").Append("\r");
                header.Append("\tfont-style:normal;").Append("\r");
                header.Append("\ttext-decoration:none;").Append("\r");
                header.Append("\tfont-family:Arial;").Append("\r");
                header.Append("\tmso-generic-font-family:auto;").Append("\r");
                header.Append("\tmso-font-charset:0;").Append("\r");
                header.Append("\tborder:none;").Append("\r");
                header.Append("\tmso-protection:locked visible;").Append("\r");
                header.Append("\tmso-style-name:Normal;").Append("\r");
                header.Append("\tmso-style-id:0;}").Append("\r");
                header.Append("td").Append("\r");
                header.Append("\t{mso-style-parent:style0;").Append("\r");
                header.Append("\tpadding-top:1px;").Append("\r");
                header.Append("\tpadding-right:1px;").Append("\r");
                header.Append("\tpadding-left:1px;").Append("\r");
                header.Append("\tmso-ignore:padding;").Append("\r");
                header.Append("\tcolor:windowtext;").Append("\r");
                header.Append("\tfont-size:10.0pt;").Append("\r");
                header.Append("\tfont-weight:400;").Append("\r");
                header.Append("\tfont-style:normal;").Append("\r");
                header.Append("\ttext-decoration:none;").Append("\r");
                header.Append("\tfont-family:Arial;").Append("\r");
                header.Append("\tmso-generic-font-family:auto;").Append("\r");
                header.Append("\tmso-font-charset:0;").Append("\r");
                header.Append("\tmso-number-format:General;").Append("\r");
                header.Append("\ttext-align:general;").Append("\r");
                header.Append("\tvertical-align:bottom;").Append("\r");
                header.Append("\tborder:none;").Append("\r");
                header.Append("\tmso-background-source:auto;").Append("\r");
                header.Append("\tmso-pattern:auto;").Append("\r");
                header.Append("\tmso-protection:locked visible;").Append("\r");
                header.Append("\twhite-space:nowrap;").Append("\r");
                header.Append("\tmso-rotate:0;}").Append("\r");
                // Named cell formats; ExportFile uses xl26, white text on navy at 12pt, for header
                // cells.
                header.Append(".xl24").Append("\r");
                header.Append("\t{mso-style-parent:style0;").Append("\r");
                header.Append("\tmso-number-format:\"Short Date\";}").Append("\r");
                header.Append(".xl25").Append("\r");
                header.Append("\t{mso-style-parent:style0;").Append("\r");
                header.Append("\tmso-number-format:0;}").Append("\r");
                header.Append(".xl26").Append("\r");
                header.Append("\t{mso-style-parent:style0;").Append("\r");
                header.Append("\tcolor:white;").Append("\r");
                header.Append("\tfont-family:Arial, sans-serif;").Append("\r");
                header.Append("\tfont-size:12.0pt;").Append("\r");
                header.Append("\tmso-font-charset:0;").Append("\r");
                header.Append("\tbackground:navy;").Append("\r");
                header.Append("\tmso-pattern:auto none;}").Append("\r");
                header.Append(".xl27").Append("\r");
                header.Append("\t{mso-style-parent:style0;").Append("\r");
                header.Append("\tcolor:white;").Append("\r");
                header.Append("\tfont-family:Arial, sans-serif;").Append("\r");
                header.Append("\tmso-font-charset:0;").Append("\r");
                header.Append("\tmso-number-format:0;").Append("\r");
                header.Append("\tbackground:navy;").Append("\r");
                header.Append("\tmso-pattern:auto none;}").Append("\r");
                header.Append("-->").Append("\r");
                header.Append("</style>").Append("\r");
                // A second Office-only block describes a single worksheet named test, with its
                // print and pane options, window size and all protection flags off.
                header.Append("<!--[if gte mso 9]><xml>").Append("\r");
                header.Append(" <x:ExcelWorkbook>").Append("\r");
                header.Append("  <x:ExcelWorksheets>").Append("\r");
                header.Append("   <x:ExcelWorksheet>").Append("\r");
                header.Append("    <x:Name>test</x:Name>").Append("\r");
                header.Append("    <x:WorksheetOptions>").Append("\r");
                header.Append("     <x:Print>").Append("\r");
                header.Append("      <x:ValidPrinterInfo/>").Append("\r");
                header.Append("      <x:HorizontalResolution>-1</x:HorizontalResolution>").Append("\r");
                header.Append("      <x:VerticalResolution>0</x:VerticalResolution>").Append("\r");
                header.Append("     </x:Print>").Append("\r");
                header.Append("     <x:Selected/>").Append("\r");
                header.Append("     <x:Panes>").Append("\r");
                header.Append("      <x:Pane>").Append("\r");
                header.Append("       <x:Number>3</x:Number>").Append("\r");
                header.Append("       <x:ActiveRow>4</x:ActiveRow>").Append("\r");
                header.Append("       <x:ActiveCol>1</x:ActiveCol>").Append("\r");
                header.Append("      </x:Pane>").Append("\r");
                header.Append("     </x:Panes>").Append("\r");
                header.Append("     <x:ProtectContents>False</x:ProtectContents>").Append("\r");
                header.Append("     <x:ProtectObjects>False</x:ProtectObjects>").Append("\r");
                header.Append("     <x:ProtectScenarios>False</x:ProtectScenarios>").Append("\r");
                header.Append("    </x:WorksheetOptions>").Append("\r");
                header.Append("   </x:ExcelWorksheet>").Append("\r");
                header.Append("  </x:ExcelWorksheets>").Append("\r");
                header.Append("  <x:WindowHeight>10125</x:WindowHeight>").Append("\r");
                header.Append("  <x:WindowWidth>19020</x:WindowWidth>").Append("\r");
                header.Append("  <x:WindowTopX>120</x:WindowTopX>").Append("\r");
                header.Append("  <x:WindowTopY>120</x:WindowTopY>").Append("\r");
                header.Append("  <x:ProtectStructure>False</x:ProtectStructure>").Append("\r");
                header.Append("  <x:ProtectWindows>False</x:ProtectWindows>").Append("\r");
                header.Append(" </x:ExcelWorkbook>").Append("\r");
                header.Append("</xml><![endif]-->").Append("\r");
                header.Append("</head>").Append("\r");
                header.Append("<body link=blue vlink=purple>").Append("\r");
                // Leaves the table open. ExportFile appends the header row and data rows, then
                // </table>, </body> and </html>, so anything written after this needs those
                // closing lines to follow it.
                header.Append("<table x:str border=1>").Append("\r");

                return header.ToString();
            }
        }
        #region IExportDataTable Members

        /// <summary>
        /// Raised once per data row after that row's &lt;tr&gt; is written, in source row order. It
        /// is not raised for the header row or when source is null.
        /// </summary>
        public event System.EventHandler<RowExportedEventArgs> RowExported;

        /// <summary>
        /// Overwrites fileName with the HTML table. Each cell comes from its column's mapping, with
        /// both translation lists passed through. Only the header-name lookup catches exceptions;
        /// failures in file access or in mappings propagate.
        /// </summary>
        public void ExportFile(DataTable source, ExportFileSettings settings, string fileName, List<Translation.CustomTranslation> scriptedTranslations, List<SavedTranslation> savedTranslations)
        {
            // Computed once and reused for the <col> tags and for every data row, so all data rows
            // have the same number of cells.
            List<ExportColumn> cols = ExportFileColumns.Columns(source, settings);


                // Passing false truncates any existing file, and StreamWriter's default UTF-8
                // matches the charset declared in the preamble. Disposal at the end of the using
                // block flushes and closes the file.
                using (StreamWriter writer = new StreamWriter(fileName, false))
                {
                    //CSV quoting character
                    string quotingChar = "`";

                    // Separator for the row text given to RowExported; it plays no part in the
                    // HTML.
                    string delimiter = ",";

                    // Must come first, since it opens <html>, <head> and the <table> that every
                    // later line is written into.
                    writer.WriteLine(HTMLHeader);


                    // Header
                    if (settings.ColumnHeaders && cols.Count > 0)
                    {
                        // Built only when ColumnHeaders is set and cols has at least one column,
                        // so an export with no columns gets no header row even if headers are
                        // requested.
                        StringBuilder temp = new StringBuilder();
                        foreach(var c in cols)
                        {
                            temp.Append("<col>").Append("\r");
                        }
                        temp.Append("<tr>").Append("\r");
                        // Labels come from settings.Columns rather than cols, and each is padded
                        // with two spaces on both sides.
                        foreach (var column in settings.Columns)
                        {
                            // Any exception while reading column.Mapping.OutputColumnName, for
                            // example a null Mapping, produces an empty header cell, so every
                            // entry still gets one cell.
                            try
                            {
                                temp.Append("<td class='xl26'>").Append("  ").Append(column.Mapping.OutputColumnName).Append("  ").Append("</td>").Append("\r");
                            }catch(System.Exception){
                                temp.Append("<td class='xl26'>").Append("").Append("</td>").Append("\r");
                            }
                        }
                        temp.Append("</tr>").Append("\r");

                        writer.WriteLine(temp.ToString());
                    }
                    // With a null source, only the preamble, the optional header row and the
                    // closing tags are written, and RowExported never fires.
                    if (source != null)
                    {
                        // Zero-based position of the source row, reported as RowIndex. It advances
                        // for every row whether or not a handler is attached.
                        int rowExportIndex = 0;
                        // Starts false, so the first data row is white, the second whitesmoke, the
                        // third white again, and so on; the header row is not counted.
                        bool rowStyled = false;
                        foreach (DataRow row in source.Rows)
                        {
                            // Plain-text copy of the row for RowExported: each raw value is
                            // wrapped in backticks and followed by a comma, with no HTML encoding.
                            string exportedRow = "";
                            StringBuilder temp = new StringBuilder();

                            if (rowStyled)
                                temp.Append("<tr bgcolor='whitesmoke'>").Append("\r");
                            else 
                                temp.Append("<tr bgcolor='white'>").Append("\r");
                            rowStyled = !rowStyled;

                            foreach (var col in cols)
                            {
                                string value = "";

                                // Filler columns and columns without a mapping still emit an empty
                                // cell, which keeps later values under the right column.
                                if (col.FillerColumn || col.Mapping == null)
                                {
                                    value = "";
                                }
                                else
                                {
                                    value = col.Mapping.GetValue(row, scriptedTranslations, savedTranslations);
                                }
                                exportedRow += quotingChar + value + quotingChar + delimiter;
                                // HtmlEncode turns characters such as <, & and quotes into
                                // entities so a value cannot break the table markup.
                                temp.Append("<td>").Append(System.Net.WebUtility.HtmlEncode(value)).Append("</td>").Append("\r");
                            }
                            temp.Append("</tr>").Append("\r");

                            writer.WriteLine(temp.ToString());

                            // The backtick text is built for every row, but the event arguments
                            // are created only when a handler is attached.
                            if (RowExported != null)
                            {
                                RowExportedEventArgs e = new RowExportedEventArgs();
                                // Drops the trailing delimiter: values A and B build "`A`,`B`,"
                                // and handlers receive "`A`,`B`".
                                e.ExportedRow = exportedRow.Substring(0, exportedRow.Length - delimiter.Length);
                                e.Row = row;
                                e.RowIndex = rowExportIndex;
                                // The sender is a new plain object rather than this exporter, so
                                // handlers must rely on the event arguments alone.
                                RowExported(new object(), e);
                            }
                            rowExportIndex++;
                        }
                    }
                    // Closes the table opened by HTMLHeader, then the body and html elements.
                    // These lines are written even when no rows were exported.
                    writer.WriteLine("</table>");
                    writer.WriteLine("</body>");
                    writer.WriteLine("</html>");
                }

                // Runs after the using block, so the file is already closed when
                // FileSecurity.AdjustReadWriteFile receives it.
                FileSecurity.AdjustReadWriteFile(fileName);
        }

        #endregion
    }
}

/*
 * Chooses the exporter for the settings' ExportType and runs it, re-raising each of that
 * exporter's RowExported events as this object's own. Delimited, Excel, Fixed, XML and HTML each
 * map to their own exporter class.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace PriraVik.DataHelper.ExportSource
{
    public class ExportDataTableToFile : IExportDataTable
    {
        public void ExportFile(DataTable source, ExportFileSettings settings, string fileName, List<PriraVik.DataHelper.Translation.CustomTranslation> scriptedTranslations, List<PriraVik.DataHelper.Translation.SavedTranslation> savedTranslations) 
        {
            // Starts as the delimited exporter, so an ExportType value that no case below matches
            // still exports as delimited text.
            IExportDataTable iedt = new DelimitedDataTableExport();
            switch (settings.ExportType)
            {
                case ExportFileType.Delimited:
                    iedt = new DelimitedDataTableExport();
                    break;
                case ExportFileType.Excel:
                    iedt = new ExcelDataTableExport();
                    break;
                case ExportFileType.Fixed:
                    iedt = new FixedDataTableExport();
                    break;
                case ExportFileType.XML:
                    iedt = new XMLDataTableExport();
                    break;
                case ExportFileType.HTML:
                    iedt = new HTMLDataTableExport();
                    break;
            }
            // Attached before ExportFile runs, because the shown exporters raise RowExported while
            // ExportFile is still running.
            iedt.RowExported += new EventHandler<RowExportedEventArgs>(ie_RowExported);
            iedt.ExportFile(source, settings, fileName, scriptedTranslations, savedTranslations);
        }

        void ie_RowExported(object sender, RowExportedEventArgs e)
        {
            if (RowExported != null)
            {
                // The event args pass through unchanged, but the sender is a new object rather
                // than the inner exporter.
                RowExported(new Object(), e);
            }
        }
        public event EventHandler<RowExportedEventArgs> RowExported;
    }
}

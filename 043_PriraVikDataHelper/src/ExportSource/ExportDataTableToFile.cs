/*
 * Picks the exporter for the settings' ExportType, relays its RowExported events to this object's
 * subscribers, and runs the export.
 */
using System;
using System.Collections.Generic;

using System.Data;
using PriraVik.DataHelper.Translation;

namespace PriraVik.DataHelper.ExportSource
{
    public class ExportDataTableToFile : IExportDataTable
    {
        #region IExportDataTable Members

        public event EventHandler<RowExportedEventArgs> RowExported;

        public void ExportFile(DataTable source, ExportFileSettings settings, string fileName, List<CustomTranslation> scriptedTranslations, List<SavedTranslation> savedTranslations)
        {

            // Delimited output is the fallback for any ExportType value not listed in the switch.
            IExportDataTable dTable = new DelimitedDataTableExport();
        
            switch (settings.ExportType)
            {
                case ExportFileType.Delimited:
                    dTable = new DelimitedDataTableExport();
                    break;
                case ExportFileType.Excel:
                    dTable = new ExcelDataTableExport();
                    break;
                case ExportFileType.Fixed:
                    dTable = new FixedDataTableExport();
                    break;
                case ExportFileType.XML:
                    dTable = new XMLDataTableExport();
                    break;
                case ExportFileType.HTML:
                    dTable = new HTMLDataTableExport();
                    break;
            }

            // The handler is attached before ExportFile runs, because events are raised during the
            // export itself and would otherwise be missed.
            dTable.RowExported += new EventHandler<RowExportedEventArgs>(ie_RowExported);

            dTable.ExportFile(source, settings, fileName, scriptedTranslations, savedTranslations);
         }

        private void ie_RowExported(object sender, RowExportedEventArgs e)
        {
            if (RowExported != null)
            {
                // The event is re-raised with a fresh object as sender, so handlers cannot use the
                // sender to tell which exporter produced the row.
                RowExported(new Object(), e);
            }
        }

        #endregion
    }
}

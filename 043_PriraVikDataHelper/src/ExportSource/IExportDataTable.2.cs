/*
 * Contract for exporters: ExportFile writes a DataTable to the named file using the export
 * settings and both lists of translations, and implementers expose the RowExported event.
 */
using System;
using System.Collections.Generic;
using System.Data;
using PriraVik.DataHelper.Translation;

namespace PriraVik.DataHelper.ExportSource
{
    public interface IExportDataTable
    {
        void ExportFile(DataTable source, ExportFileSettings settings, string fileName, List<CustomTranslation> scriptedTranslations, List<SavedTranslation> savedTranslations);
        event EventHandler<RowExportedEventArgs> RowExported;
    }
}
